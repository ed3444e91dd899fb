/*
 * Holds the player's energy, weariness and mana as a static singleton set in Awake. A
 * self-rescheduling UpdateEnergyLevel drains energy every Weariness + WearinessTempMod seconds, so
 * higher weariness means slower drain, and each tick also lowers weariness toward a floor of 3.
 * When energy runs out, single-player non-casual games save and go to the Ambulance scene, while
 * multiplayer sets ScratchRate to -100.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EnergyLevels : MonoBehaviour
{
	public float EnergyLevel, mana = 50f, Weariness;
	public AudioClip[] AudioClips;
	public Image LifeMeter;
	public float WearinessTempMod;
	public static EnergyLevels _EnergyLevels;
	void Awake ()
	{
		_EnergyLevels = this;
	}
	void Start ()
    {
		if (Controls2_0._Controls.mode == "Casual")
		{
			// Casual mode removes this component.
			Destroy (this);
		}
		UpdateEnergyBar ();
		Invoke ("UpdateEnergyLevel", Weariness + WearinessTempMod);
        if (Weariness > 100f)
        {
            // Weariness above 100 is trimmed by 2.5% once at start.
            Weariness *= 0.975f;
        }
	}
	public void UpdateEnergyLevel ()
	{
		DecrementEnergy ();
		UpdateEnergyBar ();
        // Weariness falls by 0.25 plus a share of the age over 18 on each tick, and the temporary
        // modifier halves, e.g. 4 becomes 2 and then 1.
        Weariness -= 0.25f + (Controls2_0._Controls.Age - 18) / 3; WearinessTempMod -= WearinessTempMod * 0.5f;
		if (Weariness < 3)
		{
			Weariness = 3;
		}
		Invoke ("UpdateEnergyLevel", Weariness + WearinessTempMod);
		Debug.Log ("End");
	}
	public void UpdateEnergyBar ()
	{
		LifeMeter.fillAmount = EnergyLevel / 100;
	}
	void DecrementEnergy ()
	{
		if (EnergyLevel > 0)
		{
			// Drain is 1 plus 0.1 per year over 18, so at age 28 the player loses 2 per tick.
			EnergyLevel -= 1f + (0.1f * (Controls2_0._Controls.Age - 18));
			AudioSource.PlayClipAtPoint (AudioClips [3], Camera.main.transform.position);
			UpdateEnergyBar ();
			// Warning clips play when the rounded level hits 25 or 5.
			if (System.Math.Round (EnergyLevel) == 25)
			{
				AudioSource.PlayClipAtPoint (AudioClips [0], Vector3.zero);
			} else if (System.Math.Round (EnergyLevel) == 5)
			{
				AudioSource.PlayClipAtPoint (AudioClips [1], Vector3.zero);
			}
		} else
		{
			if (Controls2_0._Controls.mode != "Casual" && !Controls2_0._Controls.isMultiplayer)
			{
				AudioSource.PlayClipAtPoint (AudioClips [2], Vector3.zero);
				SaveLoad.SaveGame ();
				Invoke ("Ambulance", 3);
				EnergyLevel = 0;
			} else if (Controls2_0._Controls.mode == "Casual")
			{
				EnergyLevel = -1;
			}
            if (Controls2_0._Controls.isMultiplayer)
            {
                Controls2_0._Controls.ScratchRate = -100;
            }
		}
	}
	public void IncreaseEnergy (float amount)
	{
		// Gains are skipped above 100 and capped at 100, so 90 plus 35 gives 100.
		if (!(EnergyLevel > 100))
		{
			EnergyLevel += amount;
			if (EnergyLevel > 100)
			{
				EnergyLevel = 100;
			}
		}
		UpdateEnergyBar ();
	}
	public void IncreaseWeariness (float amount)
	{
		Weariness += amount;
		// Cap is 236 minus twice the age: 200 at age 18, 180 at age 28.
		if (Weariness > 200 - Controls2_0._Controls.Age * 2 + 36)
		{
			Weariness = 200 - Controls2_0._Controls.Age * 2 + 36;
		}
	}
	void Ambulance ()
	{
		Controls2_0._Controls.GetComponent<ShopRoomManager>().SufferedTerribleFate(1);
        SceneManager.LoadScene("Ambulance");
	}
    public void TakeDamage(float f)
    {
        EnergyLevel -= f;
        UpdateEnergyBar();
		if (EnergyLevel < 0 && !Controls2_0._Controls.isMultiplayer)
		{
			AudioSource.PlayClipAtPoint (AudioClips [2], Vector3.zero);
			StartCoroutine ("Ambulance");
		} else if (EnergyLevel < 0 && Controls2_0._Controls.isMultiplayer)
		{
            Controls2_0._Controls.ScratchRate = -100;
		}
    }
}
