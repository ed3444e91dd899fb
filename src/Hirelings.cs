/*
 * Accrues idle income from bought hirelings, both live and while away, within an eight-hour window
 * of elapsed time. Starts reloads a four-line file holding the save timestamp, earnings, elapsed
 * seconds and the owned-index string, rebuilds the income rate from it, and credits the offline
 * gap capped to what remains of the window. SaveHiresData writes the same four lines on pause,
 * disable and quit. Collect pays the earnings out and restarts the window.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;


public class Hirelings : MonoBehaviour {
	public List<float> Incomes = new List<float>();
	public List<long> Prices = new List<long>();
	public Text Earnings;
	public double TotalCurrentEarnings;
	public float IncomeRate;

	public float TotalElapsedTime;
	public const float EightHours = 28800f;

	public string Andres;//Andre doesn't work; "Andres" is a string of character indexs of andre faces the player has
	public List<Button> AndreFaces = new List<Button>();

	public Button CollectButton;

	void Awake()
	{
	}

	void Starts()
	{
		var NewestEarnings = Path.Combine(Application.persistentDataPath, "Hirelings");
		if(File.Exists(NewestEarnings))
		{
			//Complicated shit to get the how many seconds from last playing till now
			var EarningData = File.ReadAllLines(NewestEarnings);
			DateTime now = DateTime.Now;
			DateTime Previous = DateTime.FromBinary(long.Parse(EarningData[0]));
			TotalCurrentEarnings = double.Parse(EarningData[1]);
			TotalElapsedTime = float.Parse(EarningData[2]);
			Andres = EarningData[3];
			TimeSpan t = now - Previous;

			Debug.Log(t.TotalSeconds +" Seconds has passed since last logon" );

			IncomeRate = 0;
			for(int i = 0; i < AndreFaces.Count; i++)
			{
				// A face counts as owned when its index text appears in Andres. The rate is summed
				// from zero for each owned face.
				if(Andres.Contains(i.ToString()))
				{
					IncomeRate += Incomes[i];
					AndreFaces[i].interactable = false;
					CollectButton.interactable = true;
				}
			}

			//if the maximum active time has passed, just calculate the remaining time 
			float RemainingTime;
			// Example: 25000 s already elapsed and 5000 s away gives 30000 > 28800, so only 3800 s
			// are credited and elapsed becomes 28800.
			if(t.TotalSeconds + TotalElapsedTime >EightHours)
			{
				Debug.Log(TotalElapsedTime);
				RemainingTime = EightHours - TotalElapsedTime;
				TotalElapsedTime = EightHours;
				Debug.Log(RemainingTime);
			}
			else{
				RemainingTime = (float)t.TotalSeconds;
				TotalElapsedTime += (float)t.TotalSeconds;
			}

			//Calculate income that accumulated
			TotalCurrentEarnings += IncomeRate * RemainingTime;
			// C0 formats as the current culture's currency with no decimals.
			Earnings.text = "Earnings:\n" + Math.Round(TotalCurrentEarnings).ToString("C0");

			// Saving stamps the current time, so a later Starts measures its gap from here and
			// does not credit the same seconds twice.
			SaveHiresData();
		}
	}

	public void Collect()//This happens if you click collect button
	{
		Controls2_0._Controls.TaxCounter += 9;
		
		// The int cast drops any fractional earnings.
		Controls2_0._Controls.IncrementMoneyRemote((int)TotalCurrentEarnings, true);
		TotalElapsedTime = 0;
		TotalCurrentEarnings = 0;
		SaveHiresData();
		
		AdBehaviour._AdBehaviour.ShowInterstitial(10);
	}

	public void BuyAndre(int i)
	{
		// The comparison is strict, so money exactly equal to the price does not buy.
		if(Controls2_0._Controls.money > Prices[i])
		{
			IncomeRate += Incomes[i];
			Controls2_0._Controls.money -= Prices[i];
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney(0);
			AndreFaces[i].interactable = false;
			CollectButton.interactable = true;
			Andres+=i.ToString();
			SaveLoad.SaveGame();
			SaveHiresData();
		}
	}
	
	void Update()
	{
		// Accrual stops once the window is full, until Collect resets the elapsed time.
		if(IncomeRate > 0 && TotalElapsedTime < EightHours)
		{
			TotalCurrentEarnings += IncomeRate * Time.deltaTime;
			Earnings.text = "Earnings:\n" + Math.Round(TotalCurrentEarnings).ToString("C0");
			TotalElapsedTime += Time.deltaTime;
		}
	}

	void SaveHiresData()
	{
		var SaveDir = Path.Combine(Application.persistentDataPath, "Hirelings");
		string[] Content = {
			DateTime.Now.ToBinary().ToString(),
			TotalCurrentEarnings.ToString(),
			TotalElapsedTime.ToString(),
			Andres
		};
		File.WriteAllLines(SaveDir,Content);
	}

	void OnApplicationPause(bool isPaused)
	{
		Debug.Log("OnApplicationPause " + isPaused);
        if(isPaused)
        {
			SaveHiresData();
		}
		else
		{
			// On resume, Starts credits the time spent paused using the timestamp saved on pause.
			Starts();
		}
    }

	void OnEnable()
	{
		Starts();
	}
	void OnDisable()
	{
		SaveHiresData();
	}

	void OnApplicationQuit()
	{
		SaveHiresData();
	}
}
