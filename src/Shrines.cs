/*
 * Runs three shrines where the player offers part of their money for a random chance at a bonus to
 * luck, scratch rate or energy; beads raise both the odds and the size of the gain. OnEnable loads
 * the stored bonuses from the "Shrines" file (entry 0 luck, entry 1 scratch) and computes the caps
 * from PrayerMultiplier. Each main offering method takes 1% of money and rolls for acceptance. On
 * success it applies and caps the gain; on refusal it may apply a curse that shrinks the bonus. It
 * then saves and shows a status message that DefaultText resets after five seconds. The
 * WithoutSave variants take 10% and skip caps, curses, achievements and saving.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Shrines : MonoBehaviour {

	public Text Status;
	public string _Default;
	public int Beads;
	public string[] Bonuses;
	public float LuckMaxBonus;
	public float ScratchMaxBonus;
	public float EnergyMaxBonus;
	public Text LuckBonusText;
	public Text ScratchBonusText;
	public Text EnergyBonusText;
	public Text BeadsCount;
	public Text PrayerPower;

	void Start () {
	}

	void OnEnable () {
		// The status text at enable time becomes the message DefaultText restores.
		_Default = Status.text;
		Beads = Controls2_0._Controls.Beads;
		Bonuses = System.IO.File.ReadAllLines (System.IO.Path.Combine(Application.persistentDataPath, "Shrines"));
		// With PrayerMultiplier 4, the caps are 4000 luck, 2 scratch rate and 15 + 25 * 0.5 = 27.5
		// energy.
		LuckMaxBonus = 1000 * Controls2_0._Controls.PrayerMultiplier;
		ScratchMaxBonus = 1 + (Controls2_0._Controls.PrayerMultiplier / 4f);
		EnergyMaxBonus = 15 + 25 * (Controls2_0._Controls.PrayerMultiplier / 8f);
		BeadsCount.text = Controls2_0._Controls.Beads.ToString ();
		PrayerPower.text = Controls2_0._Controls.PrayerMultiplier.ToString ();
		UpdateBonusTexts ();
	}

	public void setText (string s) {
		Status.text = s;
	}

	public void UpdateBonusTexts () {
		// Luck is shown floored, scratch as the stored string, and energy as WearinessTempMod
		// rounded to two places.
		LuckBonusText.text = "Luck Bonus: " +  Mathf.Floor(float.Parse(Bonuses[0])).ToString() + "/" + LuckMaxBonus.ToString();
		ScratchBonusText.text = "Scratch Bonus: " + Bonuses[1] + "/" + ScratchMaxBonus.ToString ();
		EnergyBonusText.text = "Energy Bonus: " + System.Math.Round(EnergyLevels._EnergyLevels.WearinessTempMod,2).ToString () + "/" + EnergyMaxBonus.ToString ();
	}

	public void Treasurious () {
		// Cancels any pending DefaultText so the five-second reset counts from this offering's
		// message.
		StopAllCoroutines ();
		// The offering is 1% of money by integer division, so at least 500 money is needed to
		// reach the minimum of 5.
		long LuckGainage = Controls2_0._Controls.money / 100;
		if (LuckGainage >= 5) {
			Controls2_0._Controls.money -= LuckGainage;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
            IncrementAchievement("ACHIEVEMENT_ID_1");
            IncrementAchievement("ACHIEVEMENT_ID_2");
            // Acceptance chance grows by two points per bead within a 0 to 101 range: with 2 beads
            // the roll must fall below 14.
            if (Random.Range (0f, 101f) < (10f + (2 * Beads))) {
				// Gain is floor(sqrt(offering * (beads + 1))): 100 offered with 2 beads gives
				// floor(sqrt(300)) = 17.
				float LuckGain =(float)System.Math.Floor(Mathf.Sqrt (LuckGainage * (Beads + 1 )));
				Status.text = "Offering accepted! Luck has been increased by " + LuckGain;
				float LuckG = float.Parse (Bonuses [0]);
				// On overflow, the old stored bonus is taken out of Luck and the cap put in, so
				// Luck carries exactly LuckMaxBonus of shrine bonus.
				if ((LuckG + LuckGain) > LuckMaxBonus) {
					Controls2_0._Controls.Luck -= LuckG;
					Controls2_0._Controls.Luck += LuckMaxBonus;
					LuckG = LuckMaxBonus;
					Status.text += "\nLuck bonus capped";
				} else {
					LuckG += LuckGain;
					Controls2_0._Controls.Luck += LuckGain;
				}
				unlockAchievement ();
				Debug.Log (Mathf.Sqrt (LuckGainage));
				if (Controls2_0._Controls.Luck < 0)
					Controls2_0._Controls.Luck = float.MaxValue;
				Bonuses [0] = LuckG.ToString ();
				File.WriteAllLines (Path.Combine(Application.persistentDataPath, "Shrines"), Bonuses);

            } else {
				Status.text = "Offering Denied! Go away";
				// Integer roll from 0 to 100; with 15 or more beads the curse can no longer
				// happen.
				if (Random.Range (0,101) < (15 - Beads)) {
					// The curse replaces the stored luck bonus with 95% of it and takes the
					// difference out of Luck, e.g. a 200 bonus becomes 190.
					Controls2_0._Controls.Luck -= float.Parse (Bonuses [0]);
					float LuckG = float.Parse (Bonuses [0]) * .95f;
					Controls2_0._Controls.Luck += LuckG;
					Bonuses [0] = LuckG.ToString ();
					File.WriteAllLines (Path.Combine(Application.persistentDataPath, "Shrines"), Bonuses);
					Status.text += "\nYou have been Cursed";
					GooglePlay.sInstance.UnlockAchievement ("ACHIEVEMENT_ID_3");
				}
			}
		} else {
			Status.text = "Offering must be at least $5";
		}
		UpdateBonusTexts ();
		SaveLoad.SaveGame ();
		StartCoroutine (DefaultText ());
	}

	public void EnerGeyser () {
		StopAllCoroutines ();
		long EnergyGainage = Controls2_0._Controls.money / 100;
		if (EnergyGainage >= 5) {
			Controls2_0._Controls.money -= EnergyGainage;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
            IncrementAchievement("ACHIEVEMENT_ID_1");
            IncrementAchievement("ACHIEVEMENT_ID_2");
            if (Random.Range (0f, 101f) < (20f + 2f*Beads)) {
				// Energy gain uses the cube root: 100 offered with 2 beads gives floor(cbrt(300))
				// = 6.
				double EnergyGain = System.Math.Floor(System.Math.Cbrt (EnergyGainage * (Beads + 1)));
				Status.text = "Offering accepted! Energy loss rate increased by " + EnergyGain;
				EnergyLevels._EnergyLevels.WearinessTempMod += (float)EnergyGain;
				// Unlike luck and scratch, this cap applies to the whole WearinessTempMod value
				// rather than to a separately stored bonus.
				if (EnergyLevels._EnergyLevels.WearinessTempMod > EnergyMaxBonus) {
					Status.text += "\nEnergy Bonus Capped";
					EnergyLevels._EnergyLevels.WearinessTempMod = EnergyMaxBonus;
				}
				unlockAchievement ();
            } else {
				Status.text = "Offering Denied! Go away";
				if (Random.Range (0f, 101f) < (10f - (1 * Beads))) {
					// The curse cuts both WearinessTempMod and Weariness by 10%.
					EnergyLevels._EnergyLevels.WearinessTempMod *= .9f;
					EnergyLevels._EnergyLevels.Weariness *= .9f;
					Status.text += "\nYou have been Cursed";
					GooglePlay.sInstance.UnlockAchievement ("ACHIEVEMENT_ID_3");
				}
			}
		} else {
			Status.text = "Offering must be at least $5";
		}
		StartCoroutine(DefaultText ());
		SaveLoad.SaveGame ();
		UpdateBonusTexts ();
	}

	public void Scratchiapikus () {
		StopAllCoroutines ();
		long ScratchGainage = Controls2_0._Controls.money / 100;
		if (ScratchGainage >= 5) {
			Controls2_0._Controls.money -= ScratchGainage;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
            IncrementAchievement("ACHIEVEMENT_ID_1");
            IncrementAchievement("ACHIEVEMENT_ID_2");
            if (Random.Range (0f, 101f) < (15f + 2f*Beads)) {
				// Gain is floor((offering * (beads + 1))^0.1 - 0.975), which stays 0 until the
				// product reaches about 903; e.g. 100 offered with 2 beads gives floor(0.794) = 0.
				double ScratchGain = System.Math.Floor((System.Math.Pow ((System.Convert.ToDouble (ScratchGainage) * System.Convert.ToDouble (Beads + 1)), (.1)) - 1 + .025 ));
				double ScratchG = double.Parse(Bonuses [1]);
				Status.text = "Offering accepted! Scratchrate increased by " + ScratchGain;
				if (ScratchG + ScratchGain > ScratchMaxBonus) {
					// Trims the gain to what is left below the cap, so the stored bonus and
					// ScratchRate both rise by exactly that remainder.
					ScratchGain = ScratchMaxBonus - ScratchG;
					Controls2_0._Controls.ScratchRate += (float)ScratchGain;
					ScratchG = ScratchMaxBonus;
					Status.text += "\nScratchRate bonus capped";
				} else {
					Controls2_0._Controls.ScratchRate += (float)ScratchGain;
					ScratchG += ScratchGain;
				}
				Bonuses [1] = ScratchG.ToString ();
				Debug.Log ((float)(System.Math.Pow (ScratchGainage, (.1)) - 1));
				unlockAchievement ();
				File.WriteAllLines (Path.Combine(Application.persistentDataPath, "Shrines"), Bonuses);

            } else {
				Status.text = "Offering Denied! Go away";
				if (Random.Range (0f, 101f) < (15f - Beads)) {
					double ScratchG = double.Parse (Bonuses [1]);
					Controls2_0._Controls.ScratchRate -= (float)ScratchG;
					// The curse lowers the stored scratch bonus by 0.5, not below 0, and
					// ScratchRate follows the same change.
					ScratchG -= .5;
					if (ScratchG < 0)
						ScratchG = 0;
					Controls2_0._Controls.ScratchRate += (float)ScratchG;
					Bonuses [1] = ScratchG.ToString ();
					File.WriteAllLines (Path.Combine(Application.persistentDataPath, "Shrines"), Bonuses);
					Status.text += "\nYou have been Cursed";
					GooglePlay.sInstance.UnlockAchievement ("ACHIEVEMENT_ID_3");
				}
			}
		} else {
			Status.text = "Offering must be at least $5";
		}
		StartCoroutine(DefaultText ());
		SaveLoad.SaveGame ();
		UpdateBonusTexts ();
	}
	 
	IEnumerator DefaultText () {
		yield return new WaitForSeconds (5f);
		Status.text = _Default;
	}
		
	void unlockAchievement () {
		GooglePlay.sInstance.UnlockAchievement ("ACHIEVEMENT_ID_4");
	}
    /// <summary>
    /// Adds one step to an incremental achievement, only when GooglePlay reports the player as
    /// signed in; the result callback is ignored.
    /// </summary>
    void IncrementAchievement(string ID)
    {
        if (GooglePlay.sInstance.Authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(ID, 1, (bool success) => { });
        }
    }

    public void TreasuriousWithoutSave () {
		StopAllCoroutines ();
		// Takes 10% of money here, so 50 money is the minimum.
		long LuckGainage = Controls2_0._Controls.money / 10;
		if (LuckGainage >= 5) {
			Controls2_0._Controls.money -= LuckGainage;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
			if (Random.Range (0f, 101f) < (10f + (2 * Beads))) {
				float LuckGain =(float)System.Math.Floor(Mathf.Sqrt (LuckGainage * (Beads + 1 )));
				Status.text = "Offering accepted! Luck has been increased by " + LuckGain;
				Controls2_0._Controls.Luck += LuckGain;
				if (Controls2_0._Controls.Luck < 0)
					Controls2_0._Controls.Luck = float.MaxValue;

			} else {
				Status.text = "Offering Denied! Go away";
			}
		} else {
			Status.text = "Offering must be at least $5";
		}
		StartCoroutine (DefaultText ());
	}

	public void ScratchiapikusWithoutSave () {
		StopAllCoroutines ();
		long ScratchGainage = Controls2_0._Controls.money / 10;
		if (ScratchGainage >= 5) {
			Controls2_0._Controls.money -= ScratchGainage;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
			if (Random.Range (0f, 101f) < (15f + 2f*Beads)) {
				double ScratchGain = System.Math.Floor((System.Math.Pow (ScratchGainage * (Beads + 1), .1) - 1 + .025));
				Status.text = "Offering accepted! Scratchrate increased by " + ScratchGain;
				Controls2_0._Controls.ScratchRate += (float)ScratchGain;
			} else {
				Status.text = "Offering Denied! Go away";
			}
		} else {
			Status.text = "Offering must be at least $5";
		}
		StartCoroutine (DefaultText ());
	}

	public void EnerGeyserWihtoutSave () {
		StopAllCoroutines ();
		long EnergyGainage = Controls2_0._Controls.money / 10;
		if (EnergyGainage >= 5) {
			Controls2_0._Controls.money -= EnergyGainage;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
			if (Random.Range (0f, 101f) < (20f + 2f*Beads)) {
				double EnergyGain = System.Math.Floor(System.Math.Cbrt (EnergyGainage * (Beads + 1)));
				Status.text = "Offering accepted! Energy loss rate increased by " + EnergyGain;
				EnergyLevels._EnergyLevels.WearinessTempMod += (float)EnergyGain;
				// Besides the rate, this variant also adds the square root of the offering to
				// EnergyLevel, e.g. 100 offered adds 10.
				EnergyLevels._EnergyLevels.EnergyLevel += (int)Mathf.Sqrt (EnergyGainage);
				EnergyLevels._EnergyLevels.UpdateEnergyLevel ();

			} else {
				Status.text = "Offering Denied! Go away";
			}
		} else {
			Status.text = "Offering must be at least $5";
		}
		StartCoroutine(DefaultText ());
	}
}
