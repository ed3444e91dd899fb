/*
 * Sets up a lucky-number ticket on the inherited Ticket members. It shortens each prize label to
 * thousands or millions, then may place one bonus object over a non-winning number: a money stack
 * worth 50 or a money bag worth 100. The screen is captured once into tex after the first rendered
 * frame.
 */
using UnityEngine;
using System.Collections;

public class RobertTicket : Ticket
{

    public int[] Prizes;
    public double[] Chances;
    public int TotalColliders;
    public GameObject Stack;
    public GameObject Bag;

    public float luck;

    private bool IsCaptured;

    void Start()
    {
        transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);

        Debug.Log("Success");
        Initialize(Prizes, Chances, TotalColliders);

        particlesystem = GameObject.FindGameObjectWithTag("Particle");


        Luck = Controls2_0._Controls.Luck;
        for (int j = 0; j < LuckyNumbers.childCount; j++)       //Formatting Lucky Number prizes into $#K or Million
        {
            // Each label holds the number, a newline and the prize with a one-character prefix and
            // commas; Remove(0, 1) drops the prefix before the commas are stripped.
            string[] prizes = LuckyNumbers.GetChild(j).GetComponentInChildren<TextMesh>().text.Split('\n');
            Debug.Log(prizes[1]);
            int cash = int.Parse(prizes[1].Remove(0, 1).Replace(",", string.Empty));
            int count = 0;

            // Integer division keeps whole units only: 2,500,000 becomes 2500 and then 2 with
            // count 2, shown as $2M, and 1,500 is shown as $1K. Amounts under 1000 keep their
            // original label.
            while (cash >= 1000)
            {
                cash /= 1000;
                count++;
            }


            if (count == 2) //Millions
            {

                LuckyNumbers.GetChild(j).GetComponentInChildren<TextMesh>().text = prizes[0] + "\n$" + cash.ToString() + "M";
            }
            else if (count == 1)    //Thousands
            {
                LuckyNumbers.GetChild(j).GetComponentInChildren<TextMesh>().text = prizes[0] + "\n$" + cash.ToString() + "K";

            }


        }


        //Defining Money Bags and Money Stacks

        float chance;
        int attempts = 0;






        // Integer Random.Range excludes the top value, so rolls run from 0 to 100. A roll over 50
        // (50 of 101 values) tries a stack at 3 times Luck percent; otherwise a bag is tried at
        // Luck percent.
        if (UnityEngine.Random.Range(0, 101) > 50)
        {

            chance = UnityEngine.Random.Range(0, 101);
            if (chance < 3 * Luck)
            {
                Debug.Log("Success");
                bool StackPlaced = false;

                // Picks random slots until one whose number is not in WinningNums turns up;
                // attempts caps the search at 21 tries, so it ends even if every number wins.
                do
                {
                    attempts++;
                    int RandomIndex = UnityEngine.Random.Range(0, LuckyNumbers.childCount);
                    string[] prizes = LuckyNumbers.GetChild(RandomIndex).GetComponentInChildren<TextMesh>().text.Split('\n');

                    if (!WinningNums.Contains(int.Parse(prizes[0])))
                    {
                        StackPlaced = true;
                        // The number text is cleared, and the stack prefab is parented at the
                        // slot's origin in its place.
                        LuckyNumbers.GetChild(RandomIndex).GetComponentInChildren<TextMesh>().text = "";
                        GameObject LuckyStack = GameObject.Instantiate(Stack);
                        LuckyStack.transform.parent = LuckyNumbers.GetChild(RandomIndex).transform;
                        LuckyStack.transform.localPosition = new Vector3(0, 0, 0);
                        earnings += 50;
                    }

                    if (attempts > 20)
                        break;

                } while (!StackPlaced);

            }



        }

        else
        {
            chance = UnityEngine.Random.Range(0, 101);
            if (chance < 1 * Luck)
            {
                Debug.Log("Success2");
                bool BagPlaced = false;

                // Same search as for the stack, but a placed bag adds 100.
                do
                {
                    attempts++;
                    int RandomIndex = UnityEngine.Random.Range(0, LuckyNumbers.childCount);
                    string[] prizes = LuckyNumbers.GetChild(RandomIndex).GetComponentInChildren<TextMesh>().text.Split('\n');

                    if (!WinningNums.Contains(int.Parse(prizes[0])))
                    {
                        BagPlaced = true;
                        LuckyNumbers.GetChild(RandomIndex).GetComponentInChildren<TextMesh>().text = "";
                        GameObject LuckyBag = GameObject.Instantiate(Bag);
                        LuckyBag.transform.parent = LuckyNumbers.GetChild(RandomIndex).transform;
                        LuckyBag.transform.localPosition = new Vector3(0, 0, 0);
                        earnings += 100;
                    }

                    if (attempts > 20)
                        break;

                } while (!BagPlaced);

            }
        }

        // Created here and filled by CaptureScreen on the first LateUpdate.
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
