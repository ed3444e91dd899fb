/*
 * Lets the player choose a quality level, a frame-rate cap and two effect toggles, and stores them
 * as four lines in a QualSettings file under the persistent data path. Start fills the map from
 * dropdown index to Unity quality level before loading, because loading indexes that map.
 * SaveQualitySettings must write entries in the same order that LoadQualitySettings reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System.IO;

public class qualitySets : MonoBehaviour {

    public Dropdown QualDropdown;
    public Dropdown FPSDropdown;
    public Toggle ScratchParticles;
    public Toggle FallingMoney;
    Dictionary<int, int> QsettingsDict = new Dictionary<int, int>();

	// Use this for initialization
    void Start() {
        // Dropdown indices 0, 1 and 2 map to quality levels 0, 3 and 5; any other dropdown value
        // throws KeyNotFoundException.
        QsettingsDict.Add(0, 0);
        QsettingsDict.Add(1, 3);
        QsettingsDict.Add(2, 5);
        LoadQualitySettings();
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void onQualityDropdownChanged() {
        QualitySettings.SetQualityLevel(QsettingsDict[QualDropdown.value]);
    }
    public void onFPSDropdownChanged() {
        // Each step adds 15 fps to a base of 30: index 0 gives 30, 1 gives 45 and 2 gives 60.
        int Fval = FPSDropdown.value * 15 + 30;
        Debug.Log(Fval);
        Application.targetFrameRate = Fval;
    }

    public void OnScratchToggled() {
        GameSettings._GameSettings.ScratchingParticles = ScratchParticles.isOn;
    }

    public void OnFallingMoney() {
        GameSettings._GameSettings.FallingMoney = FallingMoney.isOn;
    }

    public void LoadQualitySettings() {
        // Without a saved file, the controls keep their scene defaults.
        if (File.Exists(Path.Combine(Application.persistentDataPath, "QualSettings"))) {
            List<string> qualSettings = new List<string>(File.ReadAllLines(Path.Combine(Application.persistentDataPath, "QualSettings")));
            // Entries are read as quality index, particle toggle, falling money toggle and FPS
            // index; a file with fewer than four lines or unparsable text throws.
            QualDropdown.value = int.Parse(qualSettings[0]);
            QualitySettings.SetQualityLevel(QsettingsDict[QualDropdown.value]);
            ScratchParticles.isOn = bool.Parse(qualSettings[1]);
            FallingMoney.isOn = bool.Parse(qualSettings[2]);
            FPSDropdown.value = int.Parse(qualSettings[3]);
            onFPSDropdownChanged();
        }
    }

    public void SaveQualitySettings() {
        List<string> FolioString = new List<string>();
        FolioString.Add(QualDropdown.value.ToString());
        FolioString.Add(ScratchParticles.isOn.ToString());
        FolioString.Add(FallingMoney.isOn.ToString());
        FolioString.Add(FPSDropdown.value.ToString());
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "QualSettings"), FolioString.ToArray());
    }
}
