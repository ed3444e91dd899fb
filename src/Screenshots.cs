/*
 * Shows a gallery of image files from the Screenshots folder under persistentDataPath. Start loads
 * each file as a texture onto a clone of the Screenshot template, six per row, naming each clone
 * with its file path. With no files it shows the Empty object and returns to scene 0 after 3
 * seconds. A click on a thumbnail stores its child position in index and shows it enlarged in
 * FocusedScreenshot. OnLeft and OnRight step index with wrap-around, and OnTrash and OnShare use
 * the child's name as the file path.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class Screenshots : MonoBehaviour
{
    public GameObject Empty;
    public GameObject Screenshot;
    public GameObject FocusedScreenshot;

    public string[] files;
    private WWW www;
    public Transform SsParent;
    /// <summary>
    /// Child position under SsParent of the focused picture; Update, the arrow handlers, OnTrash
    /// and OnShare all read it.
    /// </summary>
    public int index;

    private IEnumerator Start()
    {
        // The folder is made first, since Directory.GetFiles throws if it does not exist.
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Screenshots"));
        files = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Screenshots"));
        if (files.Length == 0)
        {
            Empty.SetActive(true);

            yield return new WaitForSeconds(3f);

            onMenu();
        }
        else
        {
            int x = 0;
            int y = 0;

            float startX = Screenshot.transform.position.x;
            float startY = Screenshot.transform.position.y;


            for (int i = 0; i < files.Length; i++)
            {
                www = new WWW("file://" + files[i]);
                yield return www;
                GameObject pic = Instantiate(Screenshot);
                pic.name = (files[i]);
                pic.transform.parent = SsParent;
                // Spacing is 1.1 units, so the eighth file (i = 7) lands at x = 1, y = 1: startX +
                // 1.1, startY - 1.1.
                pic.transform.position = new Vector3(startX + 1.1f * x, startY - 1.1f * y, 0);
                pic.GetComponent<Renderer>().material.mainTexture = www.texture;
                www.Dispose();
                pic.SetActive(true);

                x++;
                // Resetting after x passes 5 gives columns 0 to 5, six per row.
                if (x > 5)
                {
                    x = 0;
                    y++;
                }

            }

        }

        //To adjust for different aspect ratios
        if (Screen.height > 720)
        {
            // The viewport is trimmed from the top by a fixed pixel strip. At 1080 px, 90/1080 ≈
            // 0.083, so the camera covers about 0.917 of the height. Heights of 401 to 720 use 50
            // px and smaller ones use 32 px.
            Camera.main.rect = new Rect(0f, 0f, 1f, 1f - ((90f / Screen.height)));
        }
        else if (Screen.height > 400)
        {
            Camera.main.rect = new Rect(0f, 0f, 1f, 1f - ((50f / Screen.height)));
        }
        else
        {
            Camera.main.rect = new Rect(0f, 0f, 1f, 1f - ((32f / Screen.height)));

        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = Input.mousePosition;
            point.z = 10;
            Ray ray = Camera.main.ScreenPointToRay(point);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                // The search compares the hit with each child; if the hit is not a child, index
                // keeps its previous value, while the focus view still takes the hit's texture.
                for (int i = 0; i < SsParent.childCount; i++)
                {
                    if (SsParent.GetChild(i) == hit.transform)
                    {
                        index = i;
                        break;
                    }
                }

                FocusedScreenshot.GetComponent<Renderer>().material.mainTexture =
                    hit.transform.GetComponent<Renderer>().material.mainTexture;
                FocusedScreenshot.SetActive(true);
                // Hiding the parent also hides the thumbnails, so they cannot be clicked while one
                // is focused.
                SsParent.gameObject.SetActive(false);
            }
        }
    }


    public void OnTrash()
    {
        File.Delete(SsParent.GetChild(index).name);
        Destroy(SsParent.GetChild(index).gameObject);

        SsParent.gameObject.SetActive(true);
        FocusedScreenshot.SetActive(false);

    }

    public void OnBack()
    {
        FocusedScreenshot.SetActive(false);
        SsParent.gameObject.SetActive(true);
    }

    public void OnShare()
    {
        StartCoroutine(Share.shareScreenshot(SsParent.GetChild(index).name));
    }

    public void onMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void OnLeft()
    {
        if (index == 0)
        {
            // With 4 children, OnLeft from index 0 wraps to 3, and OnRight from 3 wraps to 0
            // through the modulo.
            index = SsParent.childCount - 1;
        }
        else
        {
            index--;
        }
        FocusedScreenshot.GetComponent<Renderer>().material.mainTexture = SsParent.GetChild(index).GetComponent<Renderer>().material.mainTexture;

    }

    public void OnRight()
    {
        index = (index + 1) % SsParent.childCount;

        FocusedScreenshot.GetComponent<Renderer>().material.mainTexture = SsParent.GetChild(index).GetComponent<Renderer>().material.mainTexture;

    }
}
