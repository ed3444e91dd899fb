using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class Share : MonoBehaviour {

    public void shareStore()
    {
        // Starts the coroutine by its method name, so renaming share would leave this call with
        // nothing to start.
        this.StartCoroutine("share");
    }

    public IEnumerator share()
    {
        Debug.Log("Share");
        // Hides this object's Image so the share button does not appear in the captured picture;
        // it is turned back on once the intent has been started.
        GetComponent<Image>().enabled = false;
        // ReadPixels needs the frame fully rendered, so the capture waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        byte[] dataToSave = screenTexture.EncodeToPNG();
        // Only the PNG bytes are needed from here on, so the texture is released right away.
        Destroy(screenTexture);
        string savePath = Path.Combine(Application.persistentDataPath, "Screenshots");
        // Names the file after the number of files already in the folder, e.g. three existing
        // files give Screenshot3.png.
        int ScreenshotCount = Directory.GetFiles(savePath).Length;
        string destination = Path.Combine(savePath, "Screenshot" + ScreenshotCount + ".png");
        File.WriteAllBytes(destination, dataToSave);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject );
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        GetComponent<Image>().enabled = true;
    }

	/// <summary>
	/// Same steps as share, but static and acting on the given object's Image, so a caller must run
	/// it through some MonoBehaviour's StartCoroutine.
	/// </summary>
	public static IEnumerator shareTix(GameObject ShareObj)
	{
		Debug.Log("Share");
		ShareObj.GetComponent<Image>().enabled = false;
		yield return new WaitForEndOfFrame();
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		string savePath = Path.Combine(Application.persistentDataPath, "Screenshots");
		int ScreenshotCount = Directory.GetFiles(savePath).Length;
		string destination = Path.Combine(savePath, "Screenshot" + ScreenshotCount + ".png");
		File.WriteAllBytes(destination, dataToSave);

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject );
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
		ShareObj.GetComponent<Image>().enabled = true;
	}

	/// <summary>
	/// Sends an existing PNG at the given path; all the work runs before the single yield, on the
	/// coroutine's first step.
	/// </summary>
	public static IEnumerator shareScreenshot(string file)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + file);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject );
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
		yield return null;
	}

    public void ShareGameRemote() {
        StartCoroutine(ShareGame());
    }

    /// <summary>
    /// Shares a text message as EXTRA_TEXT with type text/plain instead of a picture, after waiting
    /// for the end of the frame.
    /// </summary>
    public IEnumerator ShareGame () {
        Debug.Log("Hello");
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://docs.google.com/document/d/DOCUMENT_ID/edit Lottery Scratch off Simulator! See if you can win it big! ");
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
