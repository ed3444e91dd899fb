/*
 * Every ten seconds, swaps a UI label between the current mode string and the scratcher experience
 * level.
 */
using UnityEngine;
using UnityEngine.UI; // Reference to UI.

public class AlternateText : MonoBehaviour
{
	public Text TextToSwitch;


	// Use this for initialization
	void Start ()
    {
        // First call comes after 10 seconds, then repeats every 10 seconds.
        InvokeRepeating("SwitchText", 10, 10);
    }
	
    private void SwitchText()
    {
        // Any text other than the mode, including the label's initial text, is replaced by the
        // mode.
        if (TextToSwitch.text == Controls2_0._Controls.mode)
        {
            TextToSwitch.text = "level: " + Controls2_0._Controls.ScratcherExperienceLevel.ToString();
        }
        else {
            TextToSwitch.text = Controls2_0._Controls.mode;
        }

    }
}
