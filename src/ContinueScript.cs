/*
 * Shows the counts of three items read from the persisted "MenuItems" file and lets each be used
 * once per load. A use button turns clickable only when its count is above zero and no matching
 * PlayerPrefs flag exists; using the item sets that flag and turns the button off. PopulateStats
 * separately summarizes "SaveFile.dat".
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueScript : MonoBehaviour {

    public string[] CurrentItemsCount;
    public Text Description;
    public Text Stats;
    public Text Money;
    public Button UseElephantMedallion;
    public Button UseYouthPotion;
    public Button UseAdRemovalSpray;

    public Text ElephantMedallionCount;
    public Text YouthPotionCount;
    public Text AdRemovalSpray;

    private void Awake()
    {
        CurrentItemsCount = System.IO.File.ReadAllLines(System.IO.Path.Combine(
        Application.persistentDataPath,
        "MenuItems"));
        // Clearing the flags before the first OnEnable makes every item usable again on each load,
        // even if an earlier session set a flag.
        PlayerPrefs.DeleteKey("ElephantMedallion");
        PlayerPrefs.DeleteKey("YouthPotion");
        PlayerPrefs.DeleteKey("AdRemovalSpray");
    }

    void OnEnable () {
        CurrentItemsCount = System.IO.File.ReadAllLines(System.IO.Path.Combine(
        Application.persistentDataPath,
        "MenuItems"));

        // The file keeps items at fixed lines: 0 for the medallion, 4 for the youth potion and 5
        // for the spray, which are the same indexes the checks below use.
        ElephantMedallionCount.text = CurrentItemsCount[0].ToString();
        YouthPotionCount.text = CurrentItemsCount[4].ToString();
        AdRemovalSpray.text = CurrentItemsCount[5].ToString();


        //the buttons are turned off until they can be clicked, and based on the player's inventory
        if(int.Parse(CurrentItemsCount[0]) > 0 && PlayerPrefs.HasKey("ElephantMedallion") != true)
        {
            UseElephantMedallion.interactable = true;
        }

        if (int.Parse(CurrentItemsCount[4]) > 0 && PlayerPrefs.HasKey("YouthPotion") != true)
        {
            UseYouthPotion.interactable = true;
        }

        if (int.Parse(CurrentItemsCount[5]) > 0 && PlayerPrefs.HasKey("AdRemovalSpray") != true)
        {
            UseAdRemovalSpray.interactable = true;
        }

    }

    /// <summary>
    /// While the flag exists, OnEnable will not make the button clickable again.
    /// </summary>
    public void ConsumeElephantMedallion()
    {
        //when we select the item, sets a player prefs key and disables the button
        PlayerPrefs.SetInt("ElephantMedallion", 1);
        UseElephantMedallion.interactable = false;

    }

    public void ConsumeYouthPotion()
    {
        PlayerPrefs.SetInt("YouthPotion", 1);
        UseYouthPotion.interactable = false;
    }

    public void ConsumeRemoveSpray()
    {
        PlayerPrefs.SetInt("AdRemovalSpray", 1);
        UseAdRemovalSpray.interactable = false;
    }

    public void PopulateStats()
    {

        //populates the player stats, lightly formats, and puts into the text field
        var SaveLines = System.IO.File.ReadAllLines(System.IO.Path.Combine(
        Application.persistentDataPath,
        "SaveFile.dat"));
        
        string status = string.Empty;
        if (long.Parse(SaveLines[0]) == 0)
        {
            status = "Broke";
        }
        else if (float.Parse(SaveLines[1]) == 0)
        {
            if (status.Length != 0)
                status += "/Hospitalized";
            else
                status += "Hospitalized";
        }
        else if (int.Parse(SaveLines[8]) > 40)
        {
            if (status.Length != 0)
                status += "/In Jail";
            else
                status += "In Jail";
        }
        else
        {
            status = "Good!";
        }
        Stats.text = SaveLines[5] + " Mode\n" + Mathf.Round(float.Parse(SaveLines[1])) + "% Energy\n" + SaveLines[9] + " years old\nStatus: " + status;
        // "C0" formats the amount as currency in the current culture with no decimals, so 1500
        // shows as $1,500 under US settings.
        Money.text = long.Parse(SaveLines[0]).ToString("C0");
    }

}
