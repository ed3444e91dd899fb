/*
 * Runs a one-on-one timed scratch-ticket match against one online opponent over Google Play Games
 * real-time multiplayer, where players spend in-game money to send attacks and buy defences. Room
 * callbacks start the match and a once-a-second countdown and a three-second stats broadcast are
 * scheduled with Invoke. Every network message is an ASCII string whose first character picks the
 * action in OnRealTimeMessageReceived, and each Send method builds one of those strings. Money and
 * tickets live on Controls2_0._Controls and energy on EnergyLevels._EnergyLevels, so purchases
 * here change those shared objects directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Text;
using System;
using System.Collections.Generic;
using FyberPlugin;
using UnityEngine.EventSystems;

public class ScratchOffManager : MonoBehaviour, RealTimeMultiplayerListener
{
    public Button start;

    private uint MinOpponents;
    private uint MaxOpponents;
    private uint GameVariant;

    public Text SearchText;
    public GameObject Counter;
    public GameObject Results;

    public GameObject CurrentObj;
    public GameObject Bomb;
    public GameObject GloryButton;
    public GameObject RegardsButton;
    public string BombWire;
    public string DefaultGiftText;
    public Text EnemyMoney;

    public Text Timer;
    public Text GiftText;
    public Text SpecialText;
    public Text ResultsText;

    public Image EnemyEnergy;

    /// <summary>
    /// Remaining match seconds; it stays 0 before StartGame and returns to 0 when the countdown
    /// ends, so OnPeersDisconnected uses a positive value to mean a match is in progress.
    /// </summary>
    int seconds;
    public List<GameObject> Interfaces;
    public Button BombButton;

    public bool isBombDiffusal;
    /// <summary>
    /// Wrong cuts made on the current bomb; ReceiveBomb resets it to 0 so the kit's free miss
    /// applies once per bomb.
    /// </summary>
    int DiffusalTries = 0;
    /// <summary>
    /// Extra seconds added to each TicketBurn tick delay, grown by 0.1 per PurchaseFlameRetardant.
    /// </summary>
    float FlameRetardantBonus = 0;
    bool isShielded = false;
    bool isAI = false;

    void Start()
    {
        // Hides the banner ad and caps the frame rate at 60 on scene load.
        AdBehaviour._AdBehaviour.HideBanner();
        Application.targetFrameRate = 60;
    }

    // Loads the game's main menu
    public void Return()
    {
        SceneManager.LoadScene(0);
    }

    public void Kill(GameObject GO)
    {
        Destroy(GO);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When signed in, it asks for a quick game with exactly one opponent, destroys the lobby UI
    /// and shows the search text; the room callbacks continue from there. When not signed in it
    /// only starts authentication, so the player has to press start again.
    /// </summary>
    public void onStart(GameObject Lobby)
    {
        if (GooglePlay.sInstance.Authenticated)
        {
            MinOpponents = 1;
            MaxOpponents = 1;
            GameVariant = 1;

            PlayGamesPlatform.Instance.RealTime.CreateQuickGame(MinOpponents, MaxOpponents, GameVariant, this);

            Kill(Lobby);
            SearchText.gameObject.SetActive(true);
        }
        else
        {
            GooglePlay.sInstance.Authenticate();
        }
    }

    public void onStartPC()
    {
        isAI = true;
        Counter.SetActive(true);
    }

    public void OnPeersConnected(string[] participantIds)
    {
        
    }

    /// <summary>
    /// The first byte is compared with a char, both promoted to int, to pick the message type; an
    /// empty or null payload is ignored.
    /// </summary>
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        if (data == null || data.Length == 0)
        {
            return;
        }

        // Bomb message: "B" followed by the wire; only the single character after the tag is used,
        // so a longer wire string would be cut to one character.
        if(data[0] == 'B')
        {
            string message = System.Text.Encoding.ASCII.GetString(data);
            if (message.Length < 2)
            {
                return;
            }
            ReceiveBomb(message[1].ToString());
            return;
        }
        else if (data[0] == 'b')
        {
            BombButton.interactable = true;
            return;
        }
        else if (data[0] == 'T')
        {
            if (Controls2_0._Controls.CurrentTicket != null)
            {
                TicketBurn();
            }
            else
            {
                string message = "t";
                byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(message);

                PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
            }
            return;
            
        }
        else if(data[0] == 't')
        {
            // Refund of 2500, half the 5000 torch price, after the opponent had no ticket to burn.
            Controls2_0._Controls.IncrementMoneyRemote(2500, false);
            GiftText.text = "Player wasn't scratching a ticket";
            return;
        }
        else if (data[0] == 'F')
        {
            ReceiveFistInBox();
            return;
        }
        else if (data[0] == 's')
        {
            string[] splitStats = System.Text.Encoding.ASCII.GetString(data).Split('\n');
            float enemyEnergyLevel;
            if (splitStats.Length < 3 || !float.TryParse(splitStats[2], out enemyEnergyLevel))
            {
                return;
            }

            EnemyMoney.text = "$" + splitStats[1];
            EnemyEnergy.fillAmount = enemyEnergyLevel / 100;
        }
        else if (data[0] == 'e')
        {
            string[] splitStats = System.Text.Encoding.ASCII.GetString(data).Split('\n');
            long enemyAccumulation;
            if (splitStats.Length < 2 || !Int64.TryParse(splitStats[1], out enemyAccumulation))
            {
                return;
            }

            ResultsText.text += "\n\nYou accumulated $" + Controls2_0._Controls.TaxableIncome;
            ResultsText.text += "\n\nYour oppponent accumulated $" + enemyAccumulation;

            if(Controls2_0._Controls.TaxableIncome > enemyAccumulation)
            {
                ResultsText.text += "\n\nYou accumulated more!\nYou are the champion this round!\nCongratulations!";
                GooglePlay.sInstance.IncrementEvent("YOUR_WIN_EVENT_ID", 1);
                GloryButton.SetActive(true);
                return;
            }
            ResultsText.text += "\n\nYour opponent accumulated more!\nYou are the loser this round!\nBetter luck next time!";
            RegardsButton.SetActive(true);
        }
        else if (data[0] == 'G')
        {
            ResultsText.text += "\n\nThe enemy basks in his/her glory!";
        }
        else if (data[0] == 'R')
        {
            ResultsText.text += "\n\nThe enemy sends their regards\n on a job well done! Good Job!";
        }
    }

    public void OnRoomSetupProgress(float progress)
    {
        
    }

    /// <summary>
    /// On success the match starts three seconds later through Invoke, matching the on-screen text.
    /// </summary>
    public void OnRoomConnected(bool success)
    {
        if (success)
        {
            SearchText.text += "\nPlayer Found.\nGame starts in 3 seconds";
            Invoke("StartGame", 3);
        }
        else
        {
            SearchText.text += "\nError\nTry again";
        }
    }

    /// <summary>
    /// Acts only while a match is running; CancelInvoke with no arguments also stops every pending
    /// Invoke on this component, including the countdown, stats, burn and punch reset.
    /// </summary>
    public void OnPeersDisconnected(string[] participantIds)
    {
        if(seconds > 0)
        {
            CancelInvoke();
            Counter.SetActive(false);
            Results.SetActive(true);
            ResultsText.text += "\n\nThe Player left the game\n\nSorry\n\nPlease try again";
            if(Controls2_0._Controls.CurrentTicket != null)
            {
                Destroy(Controls2_0._Controls.CurrentTicket);
            }
        }
    }

    public void OnLeftRoom()
    {
        
    }

    public void LeaveRoom()
    {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    /// <summary>
    /// Starts the 180-second countdown, ticking every second after one second, and sends unreliable
    /// stats every three seconds starting after three seconds.
    /// </summary>
    public void StartGame()
    {
        seconds = 180;

        UpdateTimer(seconds);
        Counter.SetActive(true);
        SearchText.gameObject.SetActive(false);
        InvokeRepeating("SecondPass", 1, 1);
        InvokeRepeating("SendStats", 3, 3);
    }

    /// <summary>
    /// Formats as minutes:seconds, padding seconds below 10 with a zero; 125 gives "2:05" and 180
    /// gives "3:00".
    /// </summary>
    void UpdateTimer(int seconds)
    {
        if(seconds % 60 > 9)
        {
            Timer.text = (seconds / 60) + ":" + (seconds % 60);
        }
        else
        {
            Timer.text = (seconds / 60) + ":" + "0" + (seconds % 60);
        }
    }

    /// <summary>
    /// At zero it stops both repeating calls before sending the final income reliably, so no stats
    /// message follows the end stats.
    /// </summary>
    public void SecondPass()
    {
        seconds--;
        UpdateTimer(seconds);
        if(seconds == 0)
        {
            CancelInvoke();
            Counter.SetActive(false);
            Results.SetActive(true);
            SendEndStats();
            GooglePlay.sInstance.IncrementEvent("YOUR_MATCH_PLAYED_EVENT_ID", 1);
            if (Controls2_0._Controls.CurrentTicket != null)
            {
                Destroy(Controls2_0._Controls.CurrentTicket);
            }
        }
    }

    public void ResetGiftText()
    {
        GiftText.text = DefaultGiftText;
    }

    public void PurchaseTorch()
    {
        GiftText.text = "Discards player's ticket if playing one\n otherwise you will get \nrefunded half your money back";
    }

    /// <summary>
    /// The balance must be strictly above the price, so holding exactly 5000 is not enough; every
    /// purchase in this class uses the same rule. DisplayMoney is synced before UpdateMoney(0) so
    /// the shown amount jumps to the new balance.
    /// </summary>
    public void SendTorch()
    {
        if (Controls2_0._Controls.money > 5000)
        {
            Controls2_0._Controls.money -= 5000;
            Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.UpdateMoney(0);

            string burnIt = "T";
            byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(burnIt);

            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
            GiftText.text = "Sent!";
        }
        else
        {
            GiftText.text = "You can't afford this";
        }
    }

    /// <summary>
    /// Each tick lowers the ticket's blue value by 0.1 and writes it back as both green and blue
    /// with full red, tinting the ticket red. Ticks repeat every 0.5 seconds plus
    /// FlameRetardantBonus, so two retardant purchases make it 0.7 seconds. When the value reaches
    /// zero the ticket is destroyed, cleared from Controls2_0 and the first interface is shown
    /// again.
    /// </summary>
    public void TicketBurn()
    {
        if (Controls2_0._Controls.CurrentTicket != null)
        {
            float GValue = Controls2_0._Controls.CurrentTicket.GetComponent<SpriteRenderer>().color.b;
            GValue -= .1f;
            Controls2_0._Controls.CurrentTicket.GetComponent<SpriteRenderer>().color = new Color(1, GValue, GValue);
            if (GValue <= 0)
            {
                Destroy(Controls2_0._Controls.CurrentTicket);
                Controls2_0._Controls.CurrentTicket = null;
                Interfaces[0].SetActive(true);
            }
            else
            {
                Invoke("TicketBurn", .5f + FlameRetardantBonus);
            }
        }
    }

    public void PurchaseFlameRetardant()
    {
        if (Controls2_0._Controls.money > 1000)
        {
            Controls2_0._Controls.money -= 1000;
            Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.UpdateMoney(0);
            FlameRetardantBonus += .1f;
            // Shows the bonus in tenths, rounded so float build-up such as 0.3000001 still shows
            // "+3".
            SpecialText.text = "+" + Math.Round(FlameRetardantBonus * 10d, 0) + " flame resistance";
        }
        else
        {
            SpecialText.text = "You can't afford this";
        }
    }

    public void PurchaseBomb()
    {
        GiftText.text = "Select diffusion wire\nFor every wrong wire cut, \nplayer takes 25 damage";
    }

    /// <summary>
    /// The bomb button stays disabled until the opponent's "b" message comes back after they cut
    /// the right wire.
    /// </summary>
    public void SendBomb(string wire)
    {
        if (Controls2_0._Controls.money > 10000)
        {
            Controls2_0._Controls.money -= 10000;
            Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.UpdateMoney(0);

            BombButton.interactable = false;
            

            string bomb = "B" + wire;
            byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(bomb);

            Debug.Log(System.Text.Encoding.ASCII.GetString(messageToSend));

            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
            GiftText.text = "Bomb sent\nYou cannot send another until\nthe player finishes with the\ncurrent bomb";
        }

        else
        {
            GiftText.text = "You can't afford this";
        }

    }

    /// <summary>
    /// Hides whichever interface is active, or else the current ticket, and remembers it in
    /// CurrentObj so DiffuseBomb can restore it once the right wire is cut.
    /// </summary>
    void ReceiveBomb(string wire)
    {
        BombWire = wire;
        CurrentObj = null;
        DiffusalTries = 0;
        for (int i = 0; i < Interfaces.Count; i++)
        {
            if (Interfaces[i].activeInHierarchy)
            {
                CurrentObj = Interfaces[i];
                break;
            }
        }
        if (CurrentObj == null)
        {
            CurrentObj = Controls2_0._Controls.CurrentTicket;
        }
        CurrentObj.SetActive(false);
        Bomb.SetActive(true);
        
    }

    public void BuyBombDiffusalKit()
    {
        if (!isBombDiffusal)
        {
            if (Controls2_0._Controls.money > 5000)
            {
                Controls2_0._Controls.money -= 5000;
                Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
                Controls2_0._Controls.UpdateMoney(0);
                isBombDiffusal = true;
                SpecialText.text = "You no longer fear bombs";
            }
            else
            {
                SpecialText.text = "You can't afford this";
            }
        }
        else
        {
            SpecialText.text = "You own this already";
        }
    }

    /// <summary>
    /// The right wire restores the hidden object and tells the sender with "b". A wrong wire costs
    /// 25 energy, except that with the diffusal kit the first wrong cut on each bomb is free.
    /// </summary>
    public void DiffuseBomb(string s)
    {
        if(s == BombWire)
        {
            Bomb.SetActive(false);
            CurrentObj.SetActive(true);

            string diffuse = "b";
            byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(diffuse);

            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
        }
        else
        {
            if(isBombDiffusal && DiffusalTries == 0)
            {
                DiffusalTries++;
                return;
            }
            EnergyLevels._EnergyLevels.TakeDamage(25);
        }
    }
    public void PurchaseFistInBox()
    {
        GiftText.text = "Causes player to spin in a frenzy";
    }
    public void SendFistInBox()
    {
        if (Controls2_0._Controls.money > 15000)
        {
            Controls2_0._Controls.money -= 15000;
            Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.UpdateMoney(0);

            string fist = "F";
            byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(fist);

            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
            GiftText.text = "You knocked their lights out!";
        }
        else
        {
            GiftText.text = "You can't afford this";
        }
    }
    /// <summary>
    /// Plays the camera's "Punched" animation for one second; with the shield bought the animator
    /// runs at triple speed.
    /// </summary>
    public void ReceiveFistInBox()
    {
        Camera.main.GetComponent<Animator>().SetBool("Punched", true);
        if (isShielded)
        {
            Camera.main.GetComponent<Animator>().speed = 3;
        }
        Invoke("ResetPunched", 1);
    }
    public void ResetPunched()
    {
        Camera.main.GetComponent<Animator>().SetBool("Punched", false);
    }

    public void BuyShield()
    {
        if (!isShielded)
        {
            if (Controls2_0._Controls.money > 15000)
            {
                Controls2_0._Controls.money -= 15000 ;
                Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
                Controls2_0._Controls.UpdateMoney(0);
                isShielded = true;
                SpecialText.text = "Bring on the pounding";
            }
            else
            {
                SpecialText.text = "You can't afford that";
            }
        }
        else
        {
            SpecialText.text = "You own this already";
        }
    }

    /// <summary>
    /// Sent unreliably because a fresh copy follows every three seconds; the format must match the
    /// "s" branch of OnRealTimeMessageReceived.
    /// </summary>
    void SendStats()
    {
        string StatsUpdate = "s\n" + Controls2_0._Controls.money + "\n" + EnergyLevels._EnergyLevels.EnergyLevel;
        byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(StatsUpdate);

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);
    }

    /// <summary>
    /// Sent reliably because it arrives once and decides the round on the other side.
    /// </summary>
    void SendEndStats()
    {
        string StatsUpdate = "e\n" + Controls2_0._Controls.TaxableIncome;
        byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(StatsUpdate);

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
    }

    public void BaskInGlory()
    {
        string inGlory = "G";
        byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(inGlory);

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
    }

    public void SendRegards()
    {
        string regard = "R";
        byte[] messageToSend = System.Text.Encoding.ASCII.GetBytes(regard);

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);
    }

    /// <summary>
    /// Leaves the room before showing an interstitial and loading the first scene in the build.
    /// </summary>
    public void ReturnToMenuWithAds()
    {
        LeaveRoom();
        AdBehaviour._AdBehaviour.ShowInterstitial(100f);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Reloads the current scene by name, which resets all the match state kept on this component.
    /// </summary>
    public void Playagain()
    {
        LeaveRoom();
        AdBehaviour._AdBehaviour.ShowInterstitial(100f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);


    }

    public void OnParticipantLeft(Participant p)
    {

    }

    public void ReturnToMenu2()
    {
        LeaveRoom();
        Return();
    }
}
