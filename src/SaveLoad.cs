/*
 * Keeps the player's progress in plain-text files under Application.persistentDataPath, one value
 * per line. SaveGame writes twelve lines to SaveFile.dat from the Controls2_0 and EnergyLevels
 * singletons. LoadGame reads them back by the same indexes, adding money, energy and weariness
 * onto current values. Lines that fail to parse fall back to defaults, and a state check can
 * request the Dumpster, Ambulance or Prison scene. NewGame clears the data files through
 * DeleteFile and then writes starting values. The Save* inventory methods each dump one list to
 * its own file.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;

public class SaveLoad : MonoBehaviour
{
    public static void SaveGame()
    {
        string file = Path.Combine(Application.persistentDataPath, "SaveFile.dat");
        // Opening with false overwrites the file. The line order below is the file format:
        // LoadGame, NewGame and Prison read by these positions, so new values belong after index
        // 11.
        using (StreamWriter output = new StreamWriter(file, false))
        {
            output.WriteLine(Controls2_0._Controls.money);//0
            output.WriteLine(EnergyLevels._EnergyLevels.EnergyLevel);//1
            output.WriteLine(EnergyLevels._EnergyLevels.Weariness);//2
            output.WriteLine(Controls2_0._Controls.Karma);//3
            output.WriteLine(Controls2_0._Controls.Fame);//4
            output.WriteLine(Controls2_0._Controls.mode);//5
            output.WriteLine(Controls2_0._Controls.Beads);//6

            output.WriteLine(Controls2_0._Controls.TaxableIncome);//7
            output.WriteLine(Controls2_0._Controls.TaxCounter);//8
            output.WriteLine(Controls2_0._Controls.Age);//9

            output.WriteLine(Controls2_0._Controls.ScratcherExperienceLevel);//10
            output.WriteLine(Controls2_0._Controls.ScratcherExperience);//11
        }

        GooglePlay.sInstance.PostToLeaderboard((int)Controls2_0._Controls.Networth, "YOUR_LEADERBOARD_ID");

        if (File.Exists(Path.Combine(Application.persistentDataPath, "Shrines")))
        {
            string[] shrines=File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Shrines"));
            shrines[2] = EnergyLevels._EnergyLevels.WearinessTempMod.ToString();
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, "Shrines"), shrines);

        }
    }
    public static void LoadGame()
    {
        //Load the save file that all wins go into at all times
        string file = Path.Combine(Application.persistentDataPath, "SaveFile.dat");
        // The first three values are parsed outside any try, so a missing or malformed line throws
        // here and nothing after it is loaded.
        string[] stats = File.ReadAllLines(file);

        Controls2_0._Controls.money += long.Parse(stats[0].Trim());
        // The zero check runs after the add. LoadScene takes effect later, so the rest of this
        // method still runs.
        if (Controls2_0._Controls.money == 0)
        {
            SceneManager.LoadScene("Dumpster");
        }

        EnergyLevels._EnergyLevels.EnergyLevel += float.Parse(stats[1]);
        if (EnergyLevels._EnergyLevels.EnergyLevel == 0)
        {
            SceneManager.LoadScene("Ambulance");
        }
        Debug.Log(EnergyLevels._EnergyLevels.EnergyLevel);

        EnergyLevels._EnergyLevels.Weariness += (float.Parse(stats[2]));

        Debug.Log(stats[4]);

        // Karma and Fame share one try, so if Fame fails to parse, Karma is reset to 50 even when
        // its own line was valid.
        try
        {                                                           
            Controls2_0._Controls.Karma = int.Parse(stats[3].Trim());
            Controls2_0._Controls.Fame=long.Parse(stats[4].Trim());
        }
        catch
        {
            Controls2_0._Controls.Karma = 50;
            Controls2_0._Controls.Fame = 0;
        }

        try
        {
            // Mode is set in both branches so the difficulty bonus is applied once even when Beads
            // fails to parse.
            Controls2_0._Controls.Beads = int.Parse(stats[6]);

            Controls2_0._Controls.mode = stats[5];

            // The bonus depends on the mode string, so "Hard" adds 1.5 and an unlisted mode such
            // as "Hardcore" adds 1.25.
            Controls2_0._Controls.ScratchRate += getScratchRate(Controls2_0._Controls.mode);
        }
        catch
        {
            Controls2_0._Controls.mode = stats[5];
            Controls2_0._Controls.ScratchRate += getScratchRate(Controls2_0._Controls.mode);

            Controls2_0._Controls.Beads = 0;
        }

        try
        {
            Controls2_0._Controls.TaxableIncome = long.Parse(stats[7]);
            Controls2_0._Controls.TaxCounter = int.Parse(stats[8]);

            // Outside Casual mode, a counter of 35 only shows UncleSam, while 41 also requests the
            // Prison scene below.
            if (Controls2_0._Controls.TaxCounter > 30 && Controls2_0._Controls.mode != "Casual")
            {
                Controls2_0._Controls.UncleSam.SetActive(true);
            }
        }
        catch
        {
            Controls2_0._Controls.TaxableIncome = 0;
            Controls2_0._Controls.TaxCounter = 0;
        }

        try
        {
            Controls2_0._Controls.Age = int.Parse(stats[9]);
        }
        catch
        {
            Controls2_0._Controls.Age = 18;
        }

        try
        {
            Controls2_0._Controls.ScratcherExperienceLevel = int.Parse(stats[10]);
            Controls2_0._Controls.ScratcherExperience = float.Parse(stats[11]);
        }
        catch
        {
            Controls2_0._Controls.ScratcherExperienceLevel = 1;
            Controls2_0._Controls.ScratcherExperience = 0;
        }


        if (Controls2_0._Controls.TaxCounter > 40 && Controls2_0._Controls.mode != "Casual")
        {
            SceneManager.LoadScene("Prison");
        }

        //Loads the facebook stats if the file exists
        if (File.Exists(Path.Combine(Application.persistentDataPath, "FBStats")) && Controls2_0._Controls.mode != "Hardcore" && Controls2_0._Controls.mode != "Casual")
        {
            // The FBStats bonus is skipped for the Hardcore and Casual modes.
            AddFaceBookStats();
        }

        file = Path.Combine(Application.persistentDataPath, "Shrines");
        if (File.Exists(file))
        {
            string[] shrines = File.ReadAllLines(file);
            // Shrine bonuses are added onto Luck, ScratchRate and WearinessTempMod.
            Controls2_0._Controls.Luck += float.Parse(shrines[0]);
            Controls2_0._Controls.ScratchRate += float.Parse(shrines[1]);
            EnergyLevels._EnergyLevels.WearinessTempMod += float.Parse(shrines[2]);
        }
        else
        {
            // A missing file is created with three lines of 0 (0f concatenates as "0"), the layout
            // SaveGame expects when it rewrites index 2.
            File.WriteAllText(file, 0f + "\n" + 0f+"\n"+0f);
        }




    }
    public static void SaveInventory()
    {
        string file = Path.Combine(Application.persistentDataPath, "Inventory");

        // Each Save* method overwrites its file with one list entry per line.
        File.WriteAllLines(file, Inventory._Inventory.InventoryOnHand.ToArray());
    }
    public static void SaveSwords()
    {
        string file = Path.Combine(Application.persistentDataPath, "Swords");
        File.WriteAllLines(file, Inventory._Inventory.Swords.ToArray());
    }
    public static void SaveStaves()
    {
        string file = Path.Combine(Application.persistentDataPath, "Staves");
        File.WriteAllLines(file, Inventory._Inventory.Staves.ToArray());
    }
    public static void SaveShields()
    {
        string file = Path.Combine(Application.persistentDataPath, "Shields");
        File.WriteAllLines(file, Inventory._Inventory.Shields.ToArray());
    }
    public static void SaveConsumables()
    {
        string file = Path.Combine(Application.persistentDataPath, "Consumables");
        File.WriteAllLines(file, Inventory._Inventory.Consumables.ToArray());
    }

    public static void NewGame(string money, string Energy, string weariness, string scratchrate, string mode)
    {
        // Deleting first means files NewGame does not recreate, such as Swords or Hirelings, do
        // not carry over into the new game.
        DeleteFile();

        string file = Path.Combine(Application.persistentDataPath, "SaveFile.dat");
        Debug.Log(Application.persistentDataPath);
        using (StreamWriter output = new StreamWriter(file, false))
        {
            output.WriteLine(money);//0
            output.WriteLine(Energy);//1
            output.WriteLine(weariness);//2
            // These starting values match LoadGame's fallbacks: Karma 50, Fame 0, Age 18,
            // experience level 1.
            output.WriteLine("50");//3
            output.WriteLine("0");//4
            output.WriteLine(mode);//5
            output.WriteLine("0");//6
            output.WriteLine("0");//7
            output.WriteLine("0");//8
            output.WriteLine("18");//9
            output.WriteLine("1");//10
            output.WriteLine("0");//11
        }
        //Creates the starting items
        file = Path.Combine(Application.persistentDataPath, "Inventory");
        File.WriteAllText(file, string.Empty);
        file = Path.Combine(Application.persistentDataPath, "Consumables");
        // Consumables starts with 3 in the first entry and 0 in every other.
        File.WriteAllText(file, "3\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0\n0" +
            "\n0\n0\n0\n0\n0\n0\n");

        file = Path.Combine(Application.persistentDataPath, "Shrines");
        File.WriteAllText(file, 0f + "\n" + 0f + "\n" + 0f);
    }

    public static void DeleteFile()
    {
        //Delete all game data files for new game
        string file = Path.Combine(Application.persistentDataPath, "SaveFile.dat");
        // Each delete is guarded by File.Exists, so missing files are simply passed over.
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Inventory");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Ambulance");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Swords");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Shields");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Staves");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Consumables");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Sewers");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Shrines");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
        file = Path.Combine(Application.persistentDataPath, "Hirelings");
        if (File.Exists(file))
        {
            File.Delete(file);
        }
    }

    public static float getScratchRate(string mode)
    {
        // Comparisons are exact and case-sensitive; any other string falls through to 1.25.
        if (mode == "Casual")
        {
            return 2.5f;
        }
        else if (mode == "Easy")
        {
            return 2f;
        }
        else if (mode == "Normal")
        {
            return 1.75f;
        }
        else if (mode == "Hard")
        {
            return 1.5f;
        }
        else
        {
            return 1.25f;
        }
    }

    private static void AddFaceBookStats()
    {
        string[] FBStats = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "FBStats"));

        Controls2_0._Controls.Luck += float.Parse(FBStats[0].Trim());
        // This line goes through int.Parse, so a decimal value here throws, unlike the float lines
        // around it.
        EnergyLevels._EnergyLevels.EnergyLevel += (int.Parse(FBStats[1]));
        Controls2_0._Controls.ScratchRate += (float.Parse(FBStats[2]));
        EnergyLevels._EnergyLevels.Weariness += (float.Parse(FBStats[3]));

        File.Delete(Path.Combine(Application.persistentDataPath, "FBStats"));

        FBStats[1] = "0";
        FBStats[3] = "0";
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "FBStats"), FBStats);
    }
}
