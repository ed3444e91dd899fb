/*
 * Sets up a lucky-number ticket on the inherited Ticket members. Each lucky-number slot may roll a
 * multiplier that rewrites its label and scales its prize into earnings, and then three quick
 * slots each pay a fixed bonus with a small chance scaled by Luck. The screen is captured once
 * into tex after the first rendered frame.
 */
using UnityEngine;
using System.Collections;


public class Quick600 : Ticket
{

	public int[] Prizes;
	public double[] Chances;
	public int TotalColliders;
    public int[] Multipliers;
    public float[] RandMultipchances;
    public float luck;
    public Transform Quick20;
    public Transform Quick50;
    public Transform Quick100;
    private bool IsCaptured;

    void Start()
	{
        transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);

        Initialize(Prizes, Chances, TotalColliders);

		particlesystem = GameObject.FindGameObjectWithTag("Particle");

        Luck = Controls2_0._Controls.Luck;
        int bingo = 1;

        for (int i = 0; i < LuckyNumbers.childCount; i++)
        {
            string[] destructed = LuckyNumbers.GetChild(i).GetComponentInChildren<TextMesh>().text.Split('\n');

            bool Lucky = false;

            // Tries the multipliers from the last one down; the first roll under its percent
            // chance times Luck applies.
            for (int j = Multipliers.Length; j>0; j--)
            {
                float rand = Random.Range(0f, 100f);
                if (rand < RandMultipchances[j - 1]* Luck)
                {
                    bingo = Multipliers[j - 1];
                    Lucky = true;
                    break;
                }
            }

            if (Lucky)
            {
                Debug.Log("Bingo");
                // For a number in WinningNums, the base prize is taken out before the multiplied
                // prize is added, so $10 at 3X changes earnings by -10 + 30 = +20.
                if (WinningNums.Contains(int.Parse(destructed[0])))
                {
                    earnings -= int.Parse(destructed[1].Remove(0, 1));
                }
                LuckyNumbers.GetChild(i).GetComponentInChildren<TextMesh>().text = (bingo) + "X" + "\n" + destructed[1];
                earnings += int.Parse(destructed[1].Remove(0, 1)) * bingo;

            }


        }

        // Dividing the roll by Luck makes this a 0.5 percent times Luck chance; the $50 and $20
        // slots use 1 and 2 percent.
        if ((RandGen.NextDouble()*100)/Luck < 0.5)
        {
            earnings += 100;
            Quick100.GetComponentInChildren<TextMesh>().text = "$100";
        }

        else Quick100.GetComponentInChildren<TextMesh>().text = "$0";


        if ((RandGen.NextDouble() * 100)/Luck < 1)
        {
            earnings += 50;
            Quick50.GetComponentInChildren<TextMesh>().text = "$50";
        }

        else Quick50.GetComponentInChildren<TextMesh>().text = "$0";


        // The $20 slot also needs earnings below 580 at this point.
        if ( (RandGen.NextDouble() * 100)/Luck < 2  && (earnings < 580))
        {
            earnings += 20;
            Quick20.GetComponentInChildren<TextMesh>().text = "$20";
        }

        else Quick20.GetComponentInChildren<TextMesh>().text = "$0";

        tex = new Texture2D(Screen.width, Screen.height);


    }

    void LateUpdate()
    {
        if (!IsCaptured)
        {
            StartCoroutine("CaptureScreen");
            IsCaptured = true;
        }
    }
    private IEnumerator CaptureScreen()
    {
        yield return new WaitForEndOfFrame();

        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        tex.Apply();
        

    }
}
