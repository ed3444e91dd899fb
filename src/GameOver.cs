/*
 * Serves as the game-over screen. Main pushes any rigidbody leftward, deletes the save file and
 * every PlayerPrefs key, and waits three seconds. It then sets show, so OnGUI starts drawing Menu
 * and Quit buttons.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class GameOver : MonoBehaviour
{
    public bool show;

    public GameOver()
    {
    }

    public virtual void OnGUI()
    {
        // The font is 5% of screen height, so a 1080-pixel-tall screen gives 54.
        GUI.skin.button.fontSize = (int) (0.05f * Screen.height);
        if (this.show)
        {
            // Each button is two-thirds of the screen wide and starts at w/2 - w/3 = w/6, which
            // centres it horizontally.
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 3, Screen.height / 8, Screen.width / 1.5f, Screen.height / 5), "Menu"))
            {
                SceneManager.LoadScene("Menu");
            }
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 3, Screen.height - Screen.height / 5, Screen.width / 1.5f, Screen.height / 5), "Quit"))
            {
                Application.Quit();
            }
        }
    }

    public virtual IEnumerator Main()
    {
        if (this.GetComponent<Rigidbody>() != null)
        {
            Vector3 v = this.GetComponent<Rigidbody>().velocity;
            v.x = -10;
            this.GetComponent<Rigidbody>().velocity = v;
        }
        File.Delete(Path.Combine(Application.persistentDataPath, "SaveFile.dat"));
        PlayerPrefs.DeleteAll();
        yield return new WaitForSeconds(3f);
        this.show = true;
    }
}
