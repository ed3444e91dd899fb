using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Collections;

public class Prison : MonoBehaviour
{
    public Light light;
    public Rigidbody Bars;
    public GameObject Menu;
    public Text Status;
    public Button EscapeButton;
    public Button GetOutOfJailFreeButton;

    private long money;
    private long dues;
    /// <summary>
    /// Lines of SaveFile.dat in the order SaveLoad.SaveGame writes them: 0 money, 7 taxable income,
    /// 8 tax counter, 9 age.
    /// </summary>
    private string[] stats;

    /// <summary>
    /// Lines of the MenuItems file; index 1 is the count that UseGetOutOfJailCard decrements.
    /// </summary>
    private string[] MenuItems;

    private IEnumerator Start()
    {
        // At 7.1 units per second for 2.3 seconds, the bars travel about 16.3 units along x before
        // being stopped.
        Bars.velocity = new Vector3(7.1f, 0f, 0f);
        yield return new WaitForSeconds(2.3f);

        Bars.velocity = Vector3.zero;

        //load the stats of the player
        stats = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "SaveFile.dat"));

        money = long.Parse(stats[0]);//0

        // Dues are half the taxable income by integer division, so 1001 becomes 500.
        dues = long.Parse(stats[7]);
        dues = dues / 2;

        Status.text = "Taxes and penalties amount to\n" + dues.ToString("C0") + "\nYou have\n" + money.ToString("C0");

        Menu.SetActive(true);

        // The marker file survives scene reloads, so after one failed escape the button stays
        // disabled until a handler deletes the marker.
        if (File.Exists(Path.Combine(Application.persistentDataPath, "Escape")))
        {
            EscapeButton.interactable = false;
        }

        DimLight();


        MenuItems = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "MenuItems"));
         
        // The card button is only ever enabled here; with a count of 0 it keeps its scene setting.
        if(int.Parse(MenuItems[1]) > 0)
        {
            GetOutOfJailFreeButton.interactable = true;
        }
    }

    public void PayFines()
    {
        // When money is short nothing happens, and the player must pick another option.
        if (money >= dues)
        {
            money -= dues;
            stats[0] = money.ToString();//0
            stats[7] = "0";
            stats[8] = "0";
            // Age goes up by 1 for paying and by 5 in DoTime.
            stats[9] = ((int.Parse(stats[9])) + 1).ToString();
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, "SaveFile.dat"), stats);
            if (File.Exists(Path.Combine(Application.persistentDataPath, "Escape")))
            {
                File.Delete(Path.Combine(Application.persistentDataPath, "Escape"));
            }
            SceneManager.LoadScene("Store 3.0");
        }
    }

    public void DoTime()
    {
        // The cast truncates, so 1001 * .75 = 750.75 becomes 750.
        money = (long)(money * .75);

        //clear inventory
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Inventory"), string.Empty);

        stats[0] = money.ToString();
        stats[7] = "0";
        stats[8] = "0";
        stats[9] = (int.Parse(stats[9]) + 5).ToString();

        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "SaveFile.dat"), stats);

        if (File.Exists(Path.Combine(Application.persistentDataPath, "Escape")))
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "Escape"));
        }
        SceneManager.LoadScene("Store 3.0");
    }

    public void Escape()
    {
        // Range over floats 0 to 101 below 1 gives roughly a 1 in 101 chance.
        if(Random.Range(0f, 101f) < 1f)
        {
            SceneManager.LoadScene("Store 3.0");
        }
        else
        {
            EscapeButton.interactable = false;
            EscapeButton.GetComponentInChildren<Text>().text = "Failed";
            // The file is empty; only its existence matters to Start and the other handlers.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "Escape"), string.Empty);
        }
    }

    public void UseGetOutOfJailCard()
    {
        // Start enables the card button only when this count is above zero.
        MenuItems[1] = ((int.Parse(MenuItems[1])) - 1).ToString();
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "MenuItems"), MenuItems);
        stats[7] = "0";
        stats[8] = "0";
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "SaveFile.dat"), stats);

        if(File.Exists(Path.Combine(Application.persistentDataPath, "Escape")))
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "Escape"));
        }

        SceneManager.LoadScene("Store 3.0");

    }

    private void DimLight()
    {
        // Each call lowers intensity by 0.1 and schedules the next call 0.05 seconds later, for as
        // long as intensity is at least 0.
        if(light.intensity >= 0)
        {
            light.intensity -= .1f;
            Invoke("DimLight", .05f);
        }
    }

    public void ToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
