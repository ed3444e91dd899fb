/*
 * Runs the portrait screen. Start clears the PlayerPrefs keys and any earlier Portrait.png, starts
 * the default webcam on this object's renderer if a camera exists, and dims and disables the FB
 * and G+ choices when their source is unavailable. Update raycasts each click and branches on the
 * collider's name to switch camera, rotate, snap, skip with the Cat image, or copy FBICON.png or
 * GoogleIcon.png. Snap, Skip, FB and G+ each write Portrait.png and load the store scene, Skip at
 * once and the others after a delay. FB and G+ also set index 2 of IconURLS to "0" or "1".
 */
using System.Collections;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class Webcampic : MonoBehaviour
{
    public WebCamTexture CameraTexture;
    public WebCamDevice[] devices;
    /// <summary>
    /// Only ever increases; Update wraps it over the device list with a modulo.
    /// </summary>
    public int CameraIndex;
    public GameObject Picture;
    string path;
    public GameObject Facebookpicture;
    public GameObject GooglePlusPicture;

    public Texture Cat;
    public Texture2D Cat2D;

    // Start is called before the first frame update
    void Start()
    {
        //clear "SnapPicturePosition"
        PlayerPrefs.DeleteKey("z");
        PlayerPrefs.DeleteKey("x");
        PlayerPrefs.DeleteKey("y");
        PlayerPrefs.DeleteKey("Swap");

        path = Path.Combine(Application.persistentDataPath, "Portrait.png");
        if(File.Exists(path)){
            File.Delete(path);
        }

        CameraIndex = 0;
        devices = WebCamTexture.devices;
        // Created without a device name, so Play uses the default camera.
        CameraTexture = new WebCamTexture();
        if (devices.Length > 0) {
            CameraTexture.Stop();
            CameraTexture.Play();
            GetComponent<Renderer>().material.mainTexture = CameraTexture;
        }

        if (!File.Exists(Path.Combine(Application.persistentDataPath, "FBICON.png")))
        {
            // Half alpha marks the option as unavailable, and disabling the collider keeps
            // raycasts from selecting it.
            Facebookpicture.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
            Facebookpicture.GetComponent<Collider>().enabled = false;
        }
        if (GooglePlay.sInstance.Authenticated)
        {
        }
        else
        {
            // Only the not-Authenticated branch changes G+, dimming it and disabling its collider
            // the same way as FB.
            GooglePlusPicture.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
            GooglePlusPicture.GetComponent<Collider>().enabled = false;
        }

    }

    //Checks mouse button locations on the screen
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = Input.mousePosition;
            point.z = 10;
            Ray ray = Camera.main.ScreenPointToRay(point);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log(hit.collider.name);
                if (hit.collider.name == "Switch" && devices.Length > 0)
                {
                    CameraIndex++;
                    CameraTexture.Stop();
                    // The texture is stopped before deviceName changes because the device cannot
                    // be switched while it is playing. The modulo wraps CameraIndex over the camera
                    // list: with 2 cameras, CameraIndex = 3 picks devices[1].
                    CameraTexture.deviceName = devices[CameraIndex % (devices.Length)].name;
                    CameraTexture.Play();
                }
                else if (hit.collider.name == "Rotate")
                {
                    RotateImage();
                }
                else if (hit.collider.name == "Snap")
                {
                    //clear URLToSend
                    PlayerPrefs.DeleteKey("URLToSend");

                    // SaveImage waits for the end of the frame and copies from the rendered screen
                    // rather than from CameraTexture. The 3-second delay before PlayGame leaves it
                    // time to write the file.
                    CameraTexture.Pause();
                    StartCoroutine(SaveImage());
                    CameraTexture.Stop();

                    GooglePlay.sInstance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");

                    Invoke("PlayGame", 3f);
                }
                else if (hit.collider.name == "Skip")
                {
                    CameraTexture.Stop();

                    //clear URLToSend
                    PlayerPrefs.DeleteKey("URLToSend");

                    GetComponent<Renderer>().material.mainTexture = Cat;
                    File.WriteAllBytes(path, Cat2D.EncodeToPNG());

                    SceneManager.LoadScene("Store 3.0");
                }
                else if (hit.collider.name == "FB")
                {
                    CameraTexture.Stop();
                    // File.Copy without overwrite throws if Portrait.png already exists; Start
                    // deletes it, so the first choice on this screen can copy.
                    File.Copy(Path.Combine(Application.persistentDataPath, "FBICON.png"), path);

                    //change the URLType to Facebook
                    string[] iconURLs = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "IconURLS"));
                    iconURLs[2] = "0";
                    // The file is deleted and rewritten with only index 2 changed.
                    File.Delete(Path.Combine(Application.persistentDataPath, "IconURLS"));
                    File.WriteAllLines(Path.Combine(Application.persistentDataPath, "IconURLS"), iconURLs);

                    StartCoroutine(LoadImage("FBICON.png"));
                    Invoke("PlayGame", 2.5f);
                }
                else if (hit.collider.name == "G+")
                {
                    Debug.Log("Hit");
                    CameraTexture.Stop();
                    File.Copy(Path.Combine(Application.persistentDataPath, "GoogleIcon.png"), path);
                    StartCoroutine(LoadImage("GoogleIcon.png"));

                    //change URLType Google
                    string[] iconURLs = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "IconURLS"));
                    iconURLs[2] = "1";
                    File.Delete(Path.Combine(Application.persistentDataPath, "IconURLS"));
                    File.WriteAllLines(Path.Combine(Application.persistentDataPath, "IconURLS"), iconURLs);

                    Invoke("PlayGame", 2.5f);
                }
            }
        }
    }

    IEnumerator LoadImage(string s)
    {
        WWW www = new WWW("file://" + Path.Combine(Application.persistentDataPath, s));
        yield return www;
        GetComponent<Renderer>().material.mainTexture = www.texture;
        // Resets rotation and the 2 by 4 scale, undoing any RotateImage turns so the icon shows
        // upright.
        transform.eulerAngles = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(2, 4, 1);
    }

    void PlayGame()
    {
        SceneManager.LoadScene("Store 3.0");
    }

    void RotateImage()
    {
        CameraTexture.Stop();
        float z, x, y;
        x = transform.localScale.x;
        y = transform.localScale.y;
        z = transform.eulerAngles.z;
        // eulerAngles.z reads back in 0 to 360, so 270 + 90 = 360 takes the else branch and stores
        // Swap 0, which is upright again.
        z += 90;

        if (z == 90f || z == 270f)
        {
            //taking a picture vertically

            //0 is horizontal, 1 is vertical
            PlayerPrefs.SetInt("Swap", 1);
        }
        else
        {
            //taking a picture horizontally
            PlayerPrefs.SetInt("Swap", 0);
        }
        transform.eulerAngles = new Vector3(0, 0, z);
        // The angle is read back and rounded so the next z == 90f or 270f test can match exactly.
        transform.eulerAngles = new Vector3(0, 0, Mathf.Round(transform.eulerAngles.z));
        // Swaps the x and y scale, so 2 by 4 becomes 4 by 2 for a sideways preview.
        transform.localScale = new Vector3(y, x, 1);
        CameraTexture.Pause();
        CameraTexture.Play();
    }

    IEnumerator SaveImage()
    {
        Texture T = GetComponent<Renderer>().material.mainTexture;
        Bounds B = GetComponent<Renderer>().bounds;

        Debug.Log(CameraTexture.width);
        Debug.Log(CameraTexture.height);

        // The capture area is the object's centre plus or minus 1 unit across and 2 units up,
        // converted to screen pixels. This matches the 2 by 4 scale LoadImage sets.
        float x = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x - 1.0f, transform.position.y, 0)).x;
        Debug.Log(x);

        float y = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y - 2f, 0)).y;
        Debug.Log(y);

        float xMax = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x + 1.0f, transform.position.y, 0)).x;
        Debug.Log(xMax);

        float yMax = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + 2.0f, 0)).y;
        Debug.Log(yMax);

        // The casts truncate, so a span of 300.7 px gives a texture 300 px wide.
        Texture2D image = new Texture2D((int)(xMax - x), (int)(yMax - y));

        // ReadPixels reads the frame buffer, so it must run after the frame has been rendered.
        yield return new WaitForEndOfFrame();

        image.ReadPixels(new Rect((x), (y), (xMax - x), (yMax - y)), 0, 0);

        image.Apply();

        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "Portrait.png"), image.EncodeToPNG());
    }

    /// <summary>
    /// Copies raw webcam pixels at full camera resolution and saves the transform's angle and scale
    /// into the "z", "x" and "y" keys that Start deletes.
    /// </summary>
    void SnapLegacy()
    {
        Texture2D tex = new Texture2D(CameraTexture.width, CameraTexture.height);
        tex.SetPixels(CameraTexture.GetPixels());
        File.WriteAllBytes(path, tex.EncodeToPNG());

        //save the positiuons for the ssItems
        PlayerPrefs.SetFloat("z", transform.eulerAngles.z);
        PlayerPrefs.SetFloat("x", transform.localScale.x);
        PlayerPrefs.SetFloat("y", transform.localScale.y);
    }


}
