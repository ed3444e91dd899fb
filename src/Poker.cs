/*
 * Runs a scratch-off poker ticket in Unity. Start deals seventeen distinct cards from a 52-card
 * deck: five community cards, two champion cards and two cards for each of five player hands. The
 * nested Hand class scores each hand together with the community cards, and a slot's pre-rolled
 * prize is added to earnings only when that hand outscores the champion. Update lets the player
 * rub away covering colliders by lowering their alpha, tints the scratch particles from a screen
 * capture taken once in LateUpdate, and shows the claim control when every collider is dissolved.
 * The UI handlers credit earnings through Controls2_0 and restore the tagged counter object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class Poker : MonoBehaviour {

    /// <summary>
    /// One hand per player slot; index i matches PlayerHands child i, PrizesTransform child i and
    /// WinningHands key i.
    /// </summary>
    private Hand[] Hands = new Hand[5];
    /// <summary>
    /// Holds the five shared cards; every other hand is scored together with them, so they must be
    /// dealt before any CalculateHandValue call.
    /// </summary>
    private Hand CommunityHand = new Hand();
    /// <summary>
    /// The two-card hand that each player hand must strictly outscore for its slot's prize to
    /// count.
    /// </summary>
    private Hand ChampionHand = new Hand();

    public Transform PlayerHands;
    public Transform CommunityCards;
    public Transform ChampionCards;
    public Transform PrizesTransform;
    /// <summary>
    /// Prizes and Chances are parallel: Chances[j] is the percent chance, before scaling by Luck,
    /// that a slot rolls Prizes[j].
    /// </summary>
    public List<int> Prizes;
    public List<double> Chances;
    /// <summary>
    /// Maps a slot index to the prize it rolled; a slot with no roll has no key and shows a decoy
    /// amount.
    /// </summary>
    Dictionary<int, int> WinningHands;

    protected Vector3 touch;
    public GameObject particlesystem;

    public int earnings;

    public int TotalNumColliders;
    public int DissolvedColliders;		//Holds the total number of colliders that are dissolved

    public GameObject ClaimEarnings;
    protected GameObject Counter;
    public bool GameOver;
    public GameObject ShareObj;

    public float ScratchRate;
    public float Luck;
    /// <summary>
    /// Indexed by suit (card / 13), so it needs four entries.
    /// </summary>
    public List<Sprite> SuitSprites;
    /// <summary>
    /// Every card number dealt this round, 0 to 51; the draw loops redraw any number already here,
    /// so no card repeats.
    /// </summary>
    List<int> CardsDrawn;
    private bool isConnecting;

    public string LeaderboardID;


    /// <summary>
    /// Setting em.enabled or pm.startColor through these module handles changes the live particle
    /// system, which is how Update toggles and tints the scratch particles.
    /// </summary>
    ParticleSystem.EmissionModule em;
    ParticleSystem.MainModule pm;
    private bool ScratchParticles;


    /// <summary>
    /// Pointer position from the last held frame; scratching only happens when the pointer has
    /// moved since then.
    /// </summary>
    public Vector3 PreviousTouch;

    /// <summary>
    /// Has no yield, so its body runs as soon as it is called rather than as a coroutine; it
    /// records the collider count, hides the Active-tagged counter and copies scratch rate and luck
    /// from Controls2_0.
    /// </summary>
    protected IEnumerator Initialize (int[] Prizes, double[] Chances, int NumColliders) {

        GooglePlay.sInstance.IncrementAchievement ("YOUR_ACHIEVEMENT_ID");

        TotalNumColliders = NumColliders;

        Counter = GameObject.FindGameObjectWithTag("Active");		//Dissable the counter because we don't need it with this winning method
        Counter.SetActive (false);

        ScratchRate = Controls2_0._Controls.ScratchRate;
        Luck = Controls2_0._Controls.Luck;
        return null;
    }

    /// <summary>
    /// Screen-sized texture filled once by CaptureScreen; Update reads the pixel under the pointer
    /// from it to colour the particles.
    /// </summary>
    public Texture2D tex;
    private bool IsCaptured;

    public string TixStats;
    public int level;

    private void Start()
    {

        // Start needs objects tagged Canvas, Particle and Active to exist in the scene.
        transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        WinningHands = new Dictionary<int, int>();
        particlesystem = GameObject.FindGameObjectWithTag("Particle");

        Counter = GameObject.FindGameObjectWithTag("Active");		//Dissable the counter because we don't need it with this winning method
        Counter.SetActive(false);

        ScratchRate = Controls2_0._Controls.ScratchRate;
        Luck = Controls2_0._Controls.Luck;

        CardsDrawn = new List<int>();
        // Rolls a prize for each of the five slots, trying the last prize first; the first roll
        // that lands ends the search. Example: with Chances[j] = 2 and Luck = 1.5, the slot wins
        // Prizes[j] when the roll from 0 to 100.01 is under 3. A slot where no roll lands gets no
        // WinningHands entry.
        for (int i = 0; i < 5; i++)
        {
            for (int j = Prizes.Count - 1; j > -1; j--)
            {

                double LuckyNumber = UnityEngine.Random.Range(0.0f, 100.01f);
                if (LuckyNumber < Chances[j] * Luck)
                {
                    int LuckyPrize = Prizes[j];
                    // Each slot i is visited once, so Add never meets a duplicate key.
                    WinningHands.Add(i, LuckyPrize);

                    break;
                }
                else
                {
                    continue;
                }
            }
        }
    
       
       
        int random = 0;

        for (int i = 0; i < 5; i++)
        {
            // Redraws until the number is new; at most 17 of the 52 cards are ever taken, so this
            // ends quickly.
            do
            {
                random = UnityEngine.Random.Range(0, 52);
            }
            while (CardsDrawn.Contains(random));
            CardsDrawn.Add(random);
            // Card encoding: value = n % 13 (0 is the ace, 1 the deuce, up to 12 the king) and
            // suit = n / 13. Example: 27 is value 1 in suit 2, shown as a 2 with SuitSprites[2].
            int j = random % 13;
            int k = random / 13;


            // Child 0 of each card carries the rank text and child 1 the suit sprite; champion and
            // player cards use the same layout.
            CommunityCards.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = CardValue(j.ToString());
            CommunityCards.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sprite = SuitSprites[k];
            CommunityHand.AddCardToHand(random);
        }

        for (int i = 0; i < 2; i++)
        {

            do
            {
                random = UnityEngine.Random.Range(0, 52);
            }
            while (CardsDrawn.Contains(random));
            CardsDrawn.Add(random);

            int j = random % 13;    //Value of each card
            int k = random / 13;    //Suit of each card


            ChampionCards.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = CardValue(j.ToString());
            ChampionCards.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sprite = SuitSprites[k];
            ChampionHand.AddCardToHand(random);


        }


        // Scored only after all five community cards are in CommunityHand, because the score
        // counts them with the hand's two cards.
        ChampionHand.TotalHandValue = ChampionHand.CalculateHandValue(CommunityHand);

        Debug.Log("Champion!: " + ChampionHand.TotalHandValue);

        for (int j = 0; j < 5; j++)
        {
            Hands[j] = new Hand();

            for (int i = 0; i < 2; i++)
            {

                do
                {
                    random = UnityEngine.Random.Range(0, 52);
                }
                while (CardsDrawn.Contains(random));
                CardsDrawn.Add(random);

                int a = random % 13;    //Value of each card
                int c = random / 13;    //Suit of each card


                 // PlayerHands is laid out as hand j, then card i, then the text and sprite
                 // children.
                 PlayerHands.GetChild(j).GetChild(i).GetChild(0).GetComponent<TextMesh>().text = CardValue(a.ToString());
                 PlayerHands.GetChild(j).GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sprite = SuitSprites[c];
                 Hands[j].AddCardToHand(random);
                


            }

            Hands[j].TotalHandValue = Hands[j].CalculateHandValue(CommunityHand);

            
            Debug.Log( j + ": " + Hands[j].TotalHandValue ); 

        }


        // A slot pays only if it rolled a prize and its hand scores strictly higher than the
        // champion; a tie pays nothing. A losing or unrolled slot shows a random amount from
        // Prizes, so the amount shown does not by itself tell the player whether they won.
        for (int i = 0; i < 5; i++)
        {
            int prize;
            if (WinningHands.TryGetValue(i, out prize))
            {
                PrizesTransform.GetChild(i).GetComponentInChildren<TextMesh>().text = (prize).ToString("C0");

                if (Hands[i].TotalHandValue > ChampionHand.TotalHandValue)
                {
                    earnings += prize;
                    // With glasses owned, the text of a paying slot is turned white.
                    if (Controls2_0._Controls.Glasses > 0)
                    {
                        PrizesTransform.GetChild(i).GetComponentInChildren<TextMesh>().color = Color.white;
                    }
                }
                else
                {
                    // Replaces the rolled prize written above, so a losing slot never shows what
                    // it rolled.
                    PrizesTransform.GetChild(i).GetComponentInChildren<TextMesh>().text = (Prizes[UnityEngine.Random.Range(0, Prizes.Count)]).ToString("C0");
                }
            }
            else
            {
                Debug.Log("POOP");
                PrizesTransform.GetChild(i).GetComponentInChildren<TextMesh>().text = (Prizes[UnityEngine.Random.Range(0, Prizes.Count)]).ToString("C0");
            }
        }

        

        // When the scanner level reaches this ticket's level, the claim control is shown at once
        // instead of after all colliders dissolve.
        if (Controls2_0._Controls.BarcodeScanner >= level)	 //Only want to show this on jackpots and certain tickets
        {
            ClaimEarnings.SetActive(true);
        }

        // Created here and filled on the first LateUpdate.
        tex = new Texture2D(Screen.width, Screen.height);

        particlesystem = GameObject.FindGameObjectWithTag("Particle");
        em = particlesystem.GetComponent<ParticleSystem>().emission;
        pm = particlesystem.GetComponent<ParticleSystem>().main;
        // When this setting is off, the particles are never enabled or tinted, but sound and
        // particle position still follow the pointer.
        ScratchParticles = GameSettings._GameSettings.ScratchingParticles;






    }

    void LateUpdate()
    {
        
        // Runs once per ticket; the flag keeps later frames from starting more captures.
        if (!IsCaptured)
        {
            StartCoroutine("CaptureScreen");
            IsCaptured = true;
        }
    }
    private IEnumerator CaptureScreen()
    {
        // Waits until the frame is rendered, so ReadPixels copies the finished screen.
        yield return new WaitForEndOfFrame();

        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        // Apply uploads the copied pixels to the GPU; GetPixel in Update reads the CPU-side copy
        // that ReadPixels filled.
        tex.Apply();
 

    }

    void OnDestroy()
    {
        // Textures created at runtime are not freed along with the component, so the capture is
        // destroyed here.
        Destroy(tex);
    }

    void Update () {

        // GetMouseButton is also true on the press frame, so this empty branch means scratching
        // starts only on the following held frame.
        if (Input.GetMouseButtonDown(0))
        {

        }

        else if (Input.GetMouseButton (0)) {
            
            touch = Input.mousePosition;
            touch.z = 0;
            RaycastHit hit;
            bool NewPosition = Input.mousePosition != PreviousTouch;

            // Scratching needs a collider under the pointer, a ticket that is not finished and a
            // pointer that has moved; otherwise the else branch stops the particles and pauses the
            // sound.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(touch), out hit) && !GameOver && NewPosition)
            {
                

                if (ScratchParticles)
                {
                    em.enabled = true;

                    // Mouse coordinates and the captured texture both start at the bottom-left, so
                    // this samples the colour of the surface under the pointer.
                    Color LuckyColor = tex.GetPixel((int)Input.mousePosition.x, (int)Input.mousePosition.y);
     
                    pm.startColor = LuckyColor;


                }

                if (!particlesystem.GetComponent<AudioSource>().isPlaying)
                {
                    particlesystem.GetComponent<AudioSource>().Play();
                }

                //This slowly makes the collider disapear

                float c = hit.collider.GetComponent<Renderer>().material.color.a;    // This variable controls the scratching mechanics
                // Alpha falls only while the pointer moves over the collider. Example: ScratchRate
                // 2 at 60 frames a second removes about 0.033 a frame, so alpha goes from 1 to
                // under 0.15 in about 26 moving frames.
                c -= Time.deltaTime * ScratchRate;                          
                // The colour is reset to white, so any tint on the material is lost and only alpha
                // carries the scratch progress.
                hit.collider.GetComponent<Renderer>().material.color = new Color(1F, 1F, 1F, c);

                if (c < 0.15)
                {
                    // A collider named Claim fades to the threshold but is never removed or
                    // counted.
                    if (!(hit.collider.name == "Claim"))
                    {
                        hit.collider.GetComponent<Renderer>().material.color = new Color(1F, 1F, 1F, 0);
                        // Only the collider component is destroyed and the transparent renderer
                        // stays. Later raycasts pass through, so the same collider is never
                        // counted twice.
                        Destroy(hit.collider);
                        DissolvedColliders++;
                    }

                    em.enabled = false;


                    // GameOver then blocks any further scratching in the condition above.
                    if (DissolvedColliders == TotalNumColliders)
                    {
                        ClaimEarnings.SetActive (true);
                        GameOver = true;
                    }
                    

                    

                }
            }

            else
            {
                em.enabled = false;
                if (particlesystem.GetComponent<AudioSource>().isPlaying)
                {
                    particlesystem.GetComponent<AudioSource>().Pause();
                }
                
            }

            // ScreenToWorldPoint takes z as the distance from the camera, so 10 places the point
            // in front of it; z is then forced to -1 for the particle position.
            touch.z = 10;

            touch = Camera.main.ScreenToWorldPoint(touch);
            touch.z = -1;

            particlesystem.transform.position = touch;

            PreviousTouch = Input.mousePosition;


        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing stops emission and pauses the sound, so the next scratch resumes it.
            em.enabled = false;
            if (particlesystem.GetComponent<AudioSource>().isPlaying)
            {
                particlesystem.GetComponent<AudioSource>().Pause();
            }

        }
    }

    #region UI


    /// <summary>
    /// Turns a card value index, given as text, into its rank label: 0 is A, 10 to 12 are J, Q and
    /// K, and other values add one, so "1" gives "2" and "9" gives "10".
    /// </summary>
    string CardValue(string s)
    {

        if (s == "0")
        {
            return "A";
        }

        if (s == "10")
        {
            return "J";
        }

        if (s == "11")
        {
            return "Q";
        }

        if (s == "12")
        {
            return "K";
        }

        return (int.Parse(s) + 1).ToString();
    }

    /// <summary>
    /// Credits earnings with false as the second argument, where the play-again path passes true.
    /// An ad is shown and the score posted to the leaderboard only outside multiplayer, and
    /// Controls2_0 is re-enabled.
    /// </summary>
    public void OnClaim()
    {
        if (!Controls2_0._Controls.isMultiplayer)
        AdBehaviour._AdBehaviour.ShowInterstitial(1f);


        Counter.SetActive(true);
        Controls2_0._Controls.IncrementMoneyRemote(earnings, false);
        Controls2_0._Controls.enabled = true;
        if (!Controls2_0._Controls.isMultiplayer)
        {
            GooglePlay.sInstance.PostToLeaderboard(earnings, LeaderboardID);
        }
    }


    /// <summary>
    /// Uses the same crediting path as OnClaim but passes true, frees unused assets, calls
    /// onBuyTicket with TixStats and shows the earnings on screen.
    /// </summary>
    public void OnClaimAndPlayAgain()
    {

        if (!Controls2_0._Controls.isMultiplayer)
        AdBehaviour._AdBehaviour.ShowInterstitial(1f);

        Counter.SetActive(true);
        Controls2_0._Controls.IncrementMoneyRemote(earnings, true);
        Resources.UnloadUnusedAssets();
        if (!Controls2_0._Controls.isMultiplayer)
        {
            GooglePlay.sInstance.PostToLeaderboard(earnings, LeaderboardID);
        }
        Controls2_0._Controls.onBuyTicket(TixStats);
        Controls2_0._Controls.ShowEarningsOnScreen(earnings);
    }

    

    public void OnShare()
    {
        StartCoroutine(Share.shareTix(ShareObj));
    }



    /// <summary>
    /// Discards the ticket by crediting zero, whatever the earnings were.
    /// </summary>
    public void OnTrashTicket()
    {
        if (!Controls2_0._Controls.isMultiplayer)
        AdBehaviour._AdBehaviour.ShowInterstitial(1f);

        Counter.SetActive(true);
        Controls2_0._Controls.IncrementMoneyRemote(0, false);
    }


    public void ViewLeaderboard()
    {
        GooglePlay.sInstance.ShowLeaderboard(LeaderboardID);
    }

    #endregion

    /// <summary>
    /// Scores up to seven cards (its own plus the community cards) as one integer, so comparing
    /// integers ranks the poker hands.
    /// </summary>
    private class Hand
    {

        /// <summary>
        /// Base score per hand type, thirteen apart; HighCard keeps the default 0. A rank from 1
        /// (deuce) to 13 (ace) is added, so a type scores from base + 1 to base + 13 and never
        /// passes the next type's lowest score. Example: a pair of aces is 13 + 13 = 26, below the
        /// lowest two pair, 26 + 1 = 27.
        /// </summary>
        public struct HandtypeValues
        {

            public static int HighCard;
            public static int Pair = 13;
            public static int TwoPair = 26;
            public static int ThreeOfakind = 39;
            public static int Straight = 52;
            public static int Flush = 65;
            public static int FullHouse = 78;
            public static int FourOfaKind = 91;
            public static int StraightFlush = 104;
            public static int RoyalFlush = 117;
        }

        private List<int> Cards;
        private List<int> FiveCards;
        /// <summary>
        /// The callers in Start store CalculateHandValue's result here, and the comparison
        /// operators read it.
        /// </summary>
        public int TotalHandValue;
        private int HandType;

        public Hand()
        {
            Cards = new List<int>();
            List<int> FiveCards = new List<int>();

            TotalHandValue = 0;
        }

        public void AddCardToHand (int c)
        {
            Cards.Add(c);
        }


        /// <summary>
        /// Tests hand types from strongest to weakest and returns at the first match: straight
        /// flush, four of a kind, full house, flush, straight, three of a kind, two pair or pair,
        /// then high card. Only the leading rank is scored, so hands of the same type and rank tie
        /// whatever their kickers.
        /// </summary>
        public int CalculateHandValue(Hand CommunityHand)
        {


            bool fail = false, fail1 = false, royalflush = false, straightflush = false, flush = false, fourofakind = false, straight = false, threeofakind = false;
            int threeOfAKindValue = 0;
            String temp = String.Empty;

            List<int> AllCards = new List<int>();
            // The merged copy is changed below without changing either hand's own list.
            AllCards.InsertRange(0, Cards);
            AllCards.InsertRange(0, CommunityHand.Cards);

            int[] SuitCount = new int[4];
            int[] ValueCount = new int[13];
            threeofakind = false;


            // Counts use the original numbering, so ValueCount[0] is the ace count.
            for (int i = 0; i < AllCards.Count; i++)
            {
                SuitCount[AllCards[i] / 13]++;                                  // e.g  7 / 13 = 0 and    51 / 13 = 3; 
                ValueCount[AllCards[i] % 13]++;                                 //7 % 13 = 7      52
            }

            for (int i = 0; i < AllCards.Count; i++)
            {
                // Moves each ace to the top of its suit block (ace of suit 1, card 13, becomes
                // 26), so an ace-high run is consecutive after sorting; a moved ace still gives 0
                // modulo 13.
                if (AllCards[i] % 13 == 0) AllCards[i] += 13;
            }

            AllCards.Sort();

            for (int i = AllCards.Count - 1; i > 3; i--)
            {

                // Five consecutive numbers in the sorted list lie within one suit block, so this
                // finds a straight flush; the top card must be a six or higher, or a moved ace.
                if ((AllCards[i] % 13 >= 5 || AllCards[i] % 13 == 0) && AllCards[i] - 1 == AllCards[i - 1] && AllCards[i] - 2 == AllCards[i - 2] && AllCards[i] - 3 == AllCards[i - 3] && AllCards[i] - 4 == AllCards[i - 4])
                {

                    // An ace-high straight flush scores 104 + 13 = 117.
                    TotalHandValue = HandtypeValues.StraightFlush + returnCardValue(AllCards[i]);
                    return HandtypeValues.StraightFlush + returnCardValue(AllCards[i]);
                   
                }


            }

            // Index 13 stands for the ace (13 % 13 == 0), so counts are scanned from ace down to 1
            // (the deuce).
            for (int i = 13; i > 0; i--)
            {
                if (ValueCount[i % 13] == 4)
                {
                    fourofakind = true;
                    // Example: four kings score 91 + 12 = 103.
                    return HandtypeValues.FourOfaKind + returnCardValue(i);
                }
            }


            // Three of one rank plus two or more of another make a full house. With two sets of
            // three, the inner loop finds the other set (count 3 > 1) and returns, so a three of a
            // kind is saved only when there is a single set.
            for (int i = 13; i > 0; i--)
            {

                if (ValueCount[i % 13] == 3)
                {

                    for (int j = 13; j > 0; j--)
                    {
                        if (i == j) continue;
                        if (ValueCount[j % 13] > 1)
                        {
                            TotalHandValue = HandtypeValues.FullHouse + returnCardValue(i);
                            return HandtypeValues.FullHouse + returnCardValue(i);
                        }
                    }
                    // Saved rather than returned, because a flush or a straight found later
                    // outranks it.
                    threeOfAKindValue = HandtypeValues.ThreeOfakind + returnCardValue(i);
                    threeofakind = true;
                     
                }


            }


            //flush
            for (int i = 0; i < 4; i++)
            {

                temp += SuitCount[i] + " ";
                if (SuitCount[i] >= 5)
                {
                    flush = true;
                    int flushHighCard = 0;

                    // The flush is scored by the highest card of the flush suit; its ace was moved
                    // to i * 13 + 13.
                    for (int j = 13; j > 1; j--)
                    {
                        if (AllCards.Contains(i * 13 + j))
                        {
                            flushHighCard = j;
                            break;
                        }
                    }

                    // Example: a flush whose highest card is a king scores 65 + 12 = 77.
                    return HandtypeValues.Flush + returnCardValueFromIndex(flushHighCard);
                }

            }

            //straith; at i = 4 (the five) index 0 is the ace, which counts low
            for (int i = 13; i > 3; i--)
            {
                
                // A straight needs the rank at i and the four below it; with all present the loop
                // reaches j = 4 and falls through to the return, and any gap breaks out. Example:
                // i = 9 (a ten) needs counts at 9, 8, 7, 6 and 5.
                if (ValueCount[i % 13] > 0)
                {
                    temp = i + "";
                    for (int j = 1; j < 5; j++)
                    {
                        temp = temp + " " + (i - j);
                        if (ValueCount[(i - j)] > 0)
                        {
                            
                            if (j >= 4)
                            {

                            }
                            else continue;
                        }
                        else
                        {
                            break;
                        }


                        Debug.Log(temp);
                        straight = true;
                        // A five-high straight scores Straight + 4 and an ace-high one Straight +
                        // 13.
                        int HandValue = returnCardValueFromIndex(i);
                        return HandtypeValues.Straight + HandValue;
                    }

                }

            }
            //end of straith

            if (threeofakind) return threeOfAKindValue;



            //twopair

            for (int i = 13; i > 0; i--)
            {

                // Any rank with three or four cards has already returned, so only pairs are seen
                // here; the score uses the higher pair. Example: kings and fives give 26 + 12 =
                // 38.
                if (ValueCount[i % 13] == 2)
                {

                    for (int j = i - 1; j > 0; j--)
                    {
                        if (ValueCount[j % 13] > 1)
                        {
                            return HandtypeValues.TwoPair + returnCardValue(i);
                        }

                    }
                    return HandtypeValues.Pair + returnCardValue(i);
                }
            }


            //highcard
            for (int i = 13; i > 0; i--)
            {
                if (ValueCount[i % 13] > 0)
                {
                    TotalHandValue = HandtypeValues.HighCard + returnCardValue(i);
                    return HandtypeValues.HighCard + returnCardValue(i);
                }
            }




            // Reached only when no cards were counted.
            return -1;
        }

        /// <summary>
        /// Maps an index from 1 to 13 to a rank score: 13 (and 0) become 13, others stay as they
        /// are.
        /// </summary>
        int returnCardValueFromIndex(int i)
        {
            if (i % 13 == 0)
            {
                return 13;
            }

            return i;
        }

        /// <summary>
        /// Turns a card number or index into a rank from 1 (deuce) to 13 (ace); for example 26
        /// gives 13 and 25 gives 12.
        /// </summary>
        int returnCardValue(int n)
        {
            int rank = n;
            rank %= 13;
            if (rank == 0) return 13;
            else return rank;
        }


        /// <summary>
        /// Compares TotalHandValue strictly; equal hands are not greater, which is why a tie with
        /// the champion pays nothing.
        /// </summary>
        public static bool operator > (Hand a, Hand b)
        {
            if (a.TotalHandValue > b.TotalHandValue)
            {
                return true;
            }

            return false;
        }

        public static bool operator <(Hand a, Hand b)
        {
            if (a.TotalHandValue > b.TotalHandValue)
            {
                return false;
            }

            return true;
        }


    }
	
}
