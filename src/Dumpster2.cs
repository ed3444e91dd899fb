/*
 * Runs a dumpster-diving minigame: Dive swaps the outside view for the inside one and spawns a
 * garbage bag every second, each named after a random entry of Events. When a bag hits the
 * collector, BagHit starts the method of that name, so every Events entry must match a method here
 * such as Candy, Pills, Money, Goo, Bum, Nothing, SecretStore or Secret. Most of those events show
 * a result, then charge 10 energy and 0.5 weariness and call ClimbOut if either stat drops under
 * its floor. The Secret event runs a timed portal that Jump resolves through JumpSuccess or
 * JumpFail, and all player stats live on the shared EnergyLevels and Controls2_0 singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Dumpster2 : MonoBehaviour
{
    public Text Status;
    /// <summary>
    /// Status text captured in Awake, and written back by OnEnable and SetDefaultText after timed
    /// messages.
    /// </summary>
    public string _Default;
    /// <summary>
    /// Names of the event methods; each spawned bag takes one at random as its name, and BagHit
    /// later runs that method.
    /// </summary>
    public List<string> Events;
    public GameObject _Bum;
    public GameObject Main,SecretObject, DiveButton, SecretStoreBlue;
    /// <summary>
    /// True only during the short window in Secret when Jump counts as a success.
    /// </summary>
    bool PortalOpen;
    public Rigidbody GarbageBag;
    public GameObject Outside, Inside;
    void Awake()
    {
        _Default = Status.text;
    }
    void OnEnable()
    {
        Status.text = _Default;
    }
    public void Dive()
    {
        // Entry needs energy above 25 and weariness above 2, while the events eject below 25 and
        // 2, so values of exactly 25 or 2 let the player stay inside but not dive again.
        if (EnergyLevels._EnergyLevels.EnergyLevel > 25 && EnergyLevels._EnergyLevels.Weariness > 2)
        {
			AdBehaviour._AdBehaviour.ShowInterstitial (0.5f);
            Outside.SetActive(false); Inside.SetActive(true);
            // First bag spawns at once, then one per second until ClimbOut cancels it.
            InvokeRepeating("SpawnBags", 0, 1f);
            GooglePlay.sInstance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DIVE");
            Status.text = "You dive! Wee!!";
        }
        else
        {
            // The message reverts to the default after 3 seconds.
            Status.text = "You are not healthy enough to dive"; Invoke("SetDefaultText", 3);
        }
    }
    public void ClimbOut()
    {
        CancelInvoke("SpawnBags");
        Outside.SetActive(true); Inside.SetActive(false);
        SetDefaultText();
    }
    void SetDefaultText()
    {
        Status.text = _Default;
    }
    void SpawnBags()
    {      

        Rigidbody BoomBoi = Rigidbody.Instantiate(GarbageBag) ;
        // Random.Range with ints excludes the upper bound, so x is a whole number from -17 to 16;
        // the bag starts below at y -20 and is launched upward at 20 units per second.
        BoomBoi.transform.position = new Vector3(Random.Range(-17, 17), -20, transform.position.z);
        BoomBoi.velocity = new Vector3(0, 20, 0);
        // Using Count as the upper bound keeps the index in range; an empty Events list would
        // throw here.
        BoomBoi.name = Events[Random.Range(0,Events.Count)];

    }
    public void BagHit(string s)
    {
        Debug.Log(s);
        // Runs the method named by the bag through StartCoroutine's string overload, so bag names
        // must exactly match method names of this class.
        StartCoroutine (s); 
    }
    void Nothing()
    {
        Status.text = "You didn't find anything";
        // Every find costs 10 energy and 0.5 weariness, then the player is forced out when energy
        // falls under 25 or weariness under 2.
        EnergyLevels._EnergyLevels.EnergyLevel -= 10f; EnergyLevels._EnergyLevels.Weariness -= 0.5f; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        if (EnergyLevels._EnergyLevels.EnergyLevel < 25 || EnergyLevels._EnergyLevels.Weariness < 2)
        {
            ClimbOut();
            Status.text = "You are not healthy enough to stay in the dumpster";
        }
    }
    void Candy()
    {
        float foundCandyVal = 0;
        // Integer roll 0 to 100 picks a tier: 96-100 gives 70 energy, 71-95 gives 35, 51-70 gives
        // 30, 31-50 gives 10, 6-30 gives 5, and 0-5 halves energy; IncreaseEnergy caps the result
        // at 100.
        foundCandyVal = Random.Range(0, 101);
        if (foundCandyVal > 95)
        {
            Status.text = "You found two Jacked Stacked Candy Bars! Rejoice!";
            EnergyLevels._EnergyLevels.IncreaseEnergy(70);
        }
        else if (foundCandyVal > 70)
        {
            Status.text = "You found a Jacked Stacked Candy Bars! Nice!";
            EnergyLevels._EnergyLevels.IncreaseEnergy(35);
        }
        else if (foundCandyVal > 50)
        {
            Status.text = "You found two Loaded Chocolate Bar Godlys! MMM!";
            EnergyLevels._EnergyLevels.IncreaseEnergy(30);
        }
        else if (foundCandyVal > 30)
        {
            Status.text = "You found two 100G's Candy Bars! Sweet!";
            EnergyLevels._EnergyLevels.IncreaseEnergy(10);
        }
        else if (foundCandyVal > 5)
        {
            Status.text = "You found a 100G's Candy Bar! Awesome sorta!";
            EnergyLevels._EnergyLevels.IncreaseEnergy(5);
        }
        else
        {
            Status.text = "You ate strange candy. You feel sick.";
            EnergyLevels._EnergyLevels.EnergyLevel *= 0.5f;
        }
        EnergyLevels._EnergyLevels.UpdateEnergyBar();
        // The usual dive cost applies after the reward, so a 5-energy find still nets a loss of 5.
        EnergyLevels._EnergyLevels.EnergyLevel -= 10f; EnergyLevels._EnergyLevels.Weariness -= 0.5f; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        if (EnergyLevels._EnergyLevels.EnergyLevel < 25 || EnergyLevels._EnergyLevels.Weariness < 2)
        {
            ClimbOut();
            Status.text = "You are not healthy enough to stay in the dumpster";
        }
    }
    void Bum()
    {
        // Interface 0 is built through the attached AttachToCanvas, and the Benjamin on its first
        // child gets Sewer Key as its item.
        GetComponent<AttachToCanvas>().CreateInterface(0);
        GameObject Interface = GetComponent<AttachToCanvas>().InterfaceHandle;
        Interface.transform.GetChild(0).GetComponent<Benjamin>().ItemToGive = "Sewer Key";
        EnergyLevels._EnergyLevels.EnergyLevel -= 10f; EnergyLevels._EnergyLevels.Weariness -= 0.5f; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        if (EnergyLevels._EnergyLevels.EnergyLevel < 25 || EnergyLevels._EnergyLevels.Weariness < 2)
        {
            ClimbOut();
            Status.text = "You are not healthy enough to stay in the dumpster";
        }
    } // Bum
    void Pills()
    {
        // Roll 0 to 100: only 100 gives 33 weariness, 96-99 gives 20, 86-95 gives 13, 51-85 gives
        // 5, 11-50 gives nothing and 0-10 runs the gunk branch; IncreaseWeariness caps any gain by
        // age.
        float foundPiller = Random.Range(0, 101);
        if (foundPiller > 99)
        {
            Status.text = "You found a Zeus! HURRAY!";
            EnergyLevels._EnergyLevels.IncreaseWeariness(33);
        }
        else if (foundPiller > 95)
        {
            Status.text = "You found Half a Zeus! Excellent!";
            EnergyLevels._EnergyLevels.IncreaseWeariness(20);
        }
        else if (foundPiller > 85)
        {
            Status.text = "You found a Wide Awake! Awesome!";
            EnergyLevels._EnergyLevels.IncreaseWeariness(13);
        }
        else if (foundPiller > 60)
        {
            Status.text = "You found a Max Caff! Congratulations!";
            EnergyLevels._EnergyLevels.IncreaseWeariness(5);
        }
        else if (foundPiller > 50)
        {
            Status.text = "You found half a Max Caff! Decent!";
            EnergyLevels._EnergyLevels.IncreaseWeariness(5);
        }
        else if (foundPiller > 10)
        {
            Status.text = "You didn't find anything";
        }
        else
        {
            Status.text = "Strange gunk rubs off onto your skin and gets strangely absorbed. A sudden wave of exhaustion overcomes you";
            // Gunk sets weariness above 5 down to 5 and halves anything lower, e.g. 4 becomes 2,
            // which the dive cost then drops to 1.5, ejecting the player.
            if (EnergyLevels._EnergyLevels.Weariness > 5)
            {
                EnergyLevels._EnergyLevels.Weariness = 5;
            }
            else
            {
                EnergyLevels._EnergyLevels.Weariness *= 0.5f;
            }
        }
        EnergyLevels._EnergyLevels.EnergyLevel -= 10f; EnergyLevels._EnergyLevels.Weariness -= 0.5f; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        if (EnergyLevels._EnergyLevels.EnergyLevel < 25 || EnergyLevels._EnergyLevels.Weariness < 2)
        {
            ClimbOut();
            Status.text = "You are not healthy enough to stay in the dumpster";
        }
    }
    void Money()
    {
        // Float roll from 0 to 100.01 is compared with thresholds scaled by Luck; with Luck 10 the
        // tiers cut off at 0.0000001, 0.00001, 0.001, 1 and 10, so about one roll in ten wins the
        // lowest prize and rolls of 10 or more find losing tickets.
        float chance = Random.Range(0f, 100.01f);
        if (chance < 0.00000001f * Controls2_0._Controls.Luck)
        {
            Status.text = "You found unclaimed winning Highway Robbery tickets!";
            // Payout is a random amount from 5 up to a Luck-based bound, rounded up to a whole
            // number.
            Controls2_0._Controls.IncrementMoneyRemote(Mathf.CeilToInt(Random.Range(5, 5 * Controls2_0._Controls.Luck / 2)), false);
        }
        else if (chance < 0.000001f * Controls2_0._Controls.Luck)
        {
            Status.text = "You found unclaimed winning The Whole Cat and Caboodle tickets!";
            Controls2_0._Controls.IncrementMoneyRemote(Mathf.CeilToInt(Random.Range(5, 4 * Controls2_0._Controls.Luck / 2)), false);
        }
        else if (chance < 0.0001f * Controls2_0._Controls.Luck)
        {
            Status.text = "You found unclaimed winning G.E.O to C.E.O tickets!";
            Controls2_0._Controls.IncrementMoneyRemote(Mathf.CeilToInt(Random.Range(5, 3 * Controls2_0._Controls.Luck / 2)), false);
        }
        else if (chance < 0.1f * Controls2_0._Controls.Luck)
        {
            Status.text = "You found unclaimed winning Jerry's Jackpot tickets!";
            Controls2_0._Controls.IncrementMoneyRemote(Mathf.CeilToInt(Random.Range(5, 2 * Controls2_0._Controls.Luck / 25)), false);
        }
        else if(chance < 1f * Controls2_0._Controls.Luck)
        {
            Status.text = "You found unclaimed winning Jester's Quest tickets!";
            Controls2_0._Controls.IncrementMoneyRemote(Mathf.CeilToInt(Random.Range(5, 1 * Controls2_0._Controls.Luck / 100)), false);
        }
        else
        {
            Status.text = "You found discarded losing lottery tickets!";
        }
        EnergyLevels._EnergyLevels.EnergyLevel -= 10f; EnergyLevels._EnergyLevels.Weariness -= 0.5f; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        if (EnergyLevels._EnergyLevels.EnergyLevel < 25 || EnergyLevels._EnergyLevels.Weariness < 2)
        {
            ClimbOut();
            Status.text = "You are not healthy enough to stay in the dumpster";
        }
    } // Money
    void Goo()
    {
        // Int roll shifts energy by -9 to 8, and weariness, Luck and ScratchRate are each scaled
        // by a float between 0.95 and 1.06, so repeated goo makes these stats drift randomly.
        EnergyLevels._EnergyLevels.EnergyLevel += Random.Range(-9, 9);
        EnergyLevels._EnergyLevels.Weariness *= Random.Range(0.95f, 1.06f);
        Controls2_0._Controls.Luck *= Random.Range(0.95f, 1.06f) ;
        Controls2_0._Controls.ScratchRate *= Random.Range(0.95f, 1.06f) ;
        Status.text = "Inescapable mysterious Goo chases you and clings to your body. You feel funny";
        EnergyLevels._EnergyLevels.EnergyLevel -= 10f; EnergyLevels._EnergyLevels.Weariness -= 0.5f; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        if (EnergyLevels._EnergyLevels.EnergyLevel < 25 || EnergyLevels._EnergyLevels.Weariness < 2)
        {
            ClimbOut();
            Status.text = "You are not healthy enough to stay in the dumpster";
        }
    } // GOO
    void SecretStore()
    {
        // Leaves the dumpster first, so interface 1 opens over the outside view.
        ClimbOut();
        GetComponent<AttachToCanvas>().CreateInterface(1);
    }
    IEnumerator Secret()
    {
        // Hides the Dive button for the whole sequence; PortalOpen starts false so an early Jump
        // fails.
        PortalOpen = false; DiveButton.SetActive(false);
        Status.text = "You see a portal open up before you. You may enter only during a brief period.";
        yield return new WaitForSeconds(1f);
        SecretObject.SetActive(true);
        SecretObject.GetComponentInChildren<Button>().interactable = true;
        // Int overload: the wait before opening is 3, 4 or 5 whole seconds, then the window stays
        // open for 0.5 to 1.1 seconds.
        yield return new WaitForSeconds(Random.Range(3, 6));
        Status.text = "The portal is open! Jump now!!";
        PortalOpen = true;
        yield return new WaitForSeconds(Random.Range(0.5f, 1.1f));
        PortalOpen = false;
        Status.text = "Maybe next time";
        SecretObject.GetComponentInChildren<Button>().interactable = false;
        yield return new WaitForSeconds(2f);
        Invoke("SetDefaultText", 0);
        SecretObject.SetActive(false); DiveButton.SetActive(true);
        
    }
    public void Jump()
    {
        // Cancels Secret so its timeout messages and button reset cannot overwrite the jump
        // result; it also stops any other coroutine on this component.
        StopAllCoroutines();
        if (PortalOpen)
        {
            StartCoroutine("JumpSuccess");
        }
        else
        {
            StartCoroutine("JumpFail");
        }
    }
    IEnumerator JumpSuccess()
    {
        SecretObject.SetActive(false);
        Status.text = "Entering portal...";
        yield return new WaitForSeconds(3f);
        DiveButton.SetActive(true);
        GooglePlay.sInstance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_PORTAL");
        // After 3 seconds, spawns the object at index 4 of the Loader's GameObjects found on the
        // Controls2_0 object.
        Instantiate(Controls2_0._Controls.GetComponent<Loader>().GameObjects[4]);
    }
    IEnumerator JumpFail()
    {
        SecretObject.SetActive(false);
        Status.text = "You fall into more garbage";
        // A missed jump halves energy without the usual eject check.
        EnergyLevels._EnergyLevels.EnergyLevel *= 0.5f ; EnergyLevels._EnergyLevels.UpdateEnergyBar();
        yield return new WaitForSeconds(3f);
        Invoke("SetDefaultText", 0);
        SecretObject.SetActive(false);  DiveButton.SetActive(true);
        
    }
}
