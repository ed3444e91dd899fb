using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

public class CombatManager : MonoBehaviour
{
    public List<Enemy> Enemies;

    public float ScratchRate;

    private float CombatLuck;

    public float mana;

    public float TotalDefense;

    public Image ManaBar;
    public Text PlayerStatus;

    //weapon storage
    List<string> Swords;
    List<string> Staves;
    List<string> Shields;

    //individual weapon chances, needs to be changed manually
    public List<float> SwordChances;
    public List<float> StaffChances;
    public List<float> ShieldChances;

    //individual weapon damage/value
    public List<float> SwordDamage;
    public List<float> StaffMana;
    public List<float> ShieldDefend;

    //sprites for weapons/staff objects
    public List<Sprite> SwordSprites;
    public List<Sprite> StaffSprites;
    public List<Sprite> ShieldSprites;

    //Weapon objects :D
    public GameObject Sword;
    public GameObject Staff;
    public GameObject Shield;

    //bool indicates whether the sword was clicked
    private bool isAttackReady;

    //equal to the damage value for the active sword
    private float DamageToDeal;

    //mana that will be replenished/used
    private float ManaToHeal;

    //defense that will be increased
    private float DefenseToIncrease;

    //touch vector used to raycast
    Vector3 touch;

    //cooldown counters for Sword/Staff/Shield
    float SwordCooldownCounter;
    float ShieldCooldownCounter;
    float StaffCooldownCounter;

    private float SwordCooldownCounterInit = 5;
    private float ShieldCooldownCounterInit = 5;
    private float StaffCooldownCounterInit = 5;

    //number of enemies
    public int numEnemies;

    //puts data in
    public CombatHelper combHelper;

    //Pannel and Spellbook buttons, these pannels need to be referenced to be toggled
    public Button SpellbookButton;
    public Button BagButton;
    public GameObject MainPlayerScreen;
    public GameObject SpellsSelect;
    public GameObject BagSelect;

    //These match up to the txt files in the help file, these are what change which monsters show in which combat
    //encounter
    public int MonsterIndexMin;
    public int MonsterIndexMax;

    //this gets added to player currency at the end of the combat scene
    public int CurrencyDropTotal;

    //leave button that needs to be showcased at end
    public Button Leave;

    public float AddedDamage = 0;

    void Start()
    {
    }

    void OnEnable()
    {
        Swords = Inventory._Inventory.Swords;
        Staves = Inventory._Inventory.Staves;
        Shields = Inventory._Inventory.Shields;
        // Luck is flattened by a fourth root before use, so a Luck of 16 gives a divisor of 2 and
        // halves every roll in the selection loops.
        CombatLuck = Mathf.Pow(Controls2_0._Controls.Luck, .25f);
        // The scratch rate gets a cube root, so 27 becomes 3, meaning a full-alpha cover fades in
        // about a third of a second of held touch.
        ScratchRate = Mathf.Pow(Controls2_0._Controls.ScratchRate, (1.0f / 3.0f));

        SelectSword();
        SelectStaff();
        SelectShield();

        // Counters are reset from the Init fields, which the cooldown potion may already have
        // halved, so that halving carries into this encounter.
        SwordCooldownCounter = SwordCooldownCounterInit;
        ShieldCooldownCounter = ShieldCooldownCounterInit;
        StaffCooldownCounter = StaffCooldownCounterInit;

        mana = EnergyLevels._EnergyLevels.mana;
        UpdateManaBar();
        // The encounter is loaded last, after the cards are dealt and mana is read.
        OpenCombatData();
    }

    /// <summary>
    /// Sorts the owned swords, then walks from the last entry down, taking the first index whose
    /// roll beats its chance; if no roll wins, index 0 is used.
    /// </summary>
    void SelectSword()
    {
        //sorts the swords from weakest to strongest
        Swords.Sort();

        //default sword is a rock, for pranks
        int SwordIndex = 0;

        //if you were clever with how you ordered your stacked list, it will never
        //go that much past the loop, but goes through it again if
        //you have a better weapon just in case RNG got in the way and didn't let
        //you use it
        for (int i = Swords.Count - 1; i >= 0; i--)
        {
            UnityEngine.Debug.Log(i);
            //math and random numbers stuff to see if you beat the luck roll
            if (UnityEngine.Random.Range(0, 101) / CombatLuck < SwordChances[i])
            {
                SwordIndex = i;
                //if you beat the roll, it just quits the loop and was glory
                break;
            }
        }
        //differnt values from the lists are indexed into, sprite, value, and of course altered
        Sword.GetComponent<SpriteRenderer>().sprite = SwordSprites[SwordIndex];
        Sword.GetComponentInChildren<TextMesh>().text = SwordDamage[SwordIndex].ToString();
        DamageToDeal = SwordDamage[SwordIndex];
        // Turning the collider back on and restoring full alpha re-arms the card for scratching.
        Sword.GetComponent<Collider>().enabled = true;
        Sword.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Same selection as SelectSword, using the staff lists; StaffChances, StaffSprites and
    /// StaffMana must cover every index of Staves.
    /// </summary>
    void SelectStaff()
    {
        //another formula from above, just not described because same as above
        Staves.Sort();
        int StaffIndex = 0;
        for (int i = Staves.Count - 1; i >= 0; i--)
        {
            UnityEngine.Debug.Log(i);
            if (UnityEngine.Random.Range(0, 101) / CombatLuck < StaffChances[i])
            {
                StaffIndex = i;
                break;
            }
        }
        Staff.GetComponent<SpriteRenderer>().sprite = StaffSprites[StaffIndex];
        Staff.GetComponentInChildren<TextMesh>().text = StaffMana[StaffIndex].ToString();
        ManaToHeal = StaffMana[StaffIndex];
        Staff.GetComponent<Collider>().enabled = true;
        Staff.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Same selection as SelectSword, using the shield lists; ShieldChances, ShieldSprites and
    /// ShieldDefend must cover every index of Shields.
    /// </summary>
    void SelectShield()
    {
        //this is formula from above
        Shields.Sort();
        int ShieldIndex = 0;
        for (int i = Shields.Count - 1; i >= 0; i--)
        {
            UnityEngine.Debug.Log(i);
            if (UnityEngine.Random.Range(0, 101) / CombatLuck < ShieldChances[i])
            {
                ShieldIndex = i;
                break;
            }
        }
        Shield.GetComponent<SpriteRenderer>().sprite = ShieldSprites[ShieldIndex];
        Shield.GetComponentInChildren<TextMesh>().text = ShieldDefend[ShieldIndex].ToString();
        DefenseToIncrease = ShieldDefend[ShieldIndex];
        Shield.GetComponent<Collider>().enabled = true;
        Shield.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            touch = Input.mousePosition;
            touch.z = 0;

            // The ray hits whatever collider is under the touch, so every scratchable object needs
            // a SpriteRenderer. Alpha drops by deltaTime times ScratchRate each frame the button
            // is held.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(touch), out RaycastHit RayCastData))
            {
                UnityEngine.Debug.Log("Hit");

                float CoverAlpha = RayCastData.collider.GetComponent<SpriteRenderer>().color.a;
                CoverAlpha -= Time.deltaTime * ScratchRate;
                RayCastData.collider.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, CoverAlpha);
                // Below 0.1 alpha the card counts as scratched off. Its collider is disabled so it
                // can't fire again until the next Select call re-enables it.
                if (CoverAlpha <= 0.1f)
                {
                    RayCastData.collider.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    RayCastData.collider.enabled = false;

                    //if the thing you are scratching off is the sword, it does this
                    if (RayCastData.collider.name == "Sword")
                    {
                        // The sword only arms the attack; damage and cooldown wait for an enemy
                        // button press in ActionOnEnemy.
                        isAttackReady = true;
                        //spellbook is disabled until you click on an enemy
                        SpellbookButton.interactable = false;
                        BagButton.interactable = true;
                        PlayerStatus.text = "Attack who?";

                    //if staff, it increments mana
                    } else if (RayCastData.collider.name == "Staff")
                    {
                        Staff.GetComponent<Collider>().enabled = false;
                        IncrementMana();
                        PlayerStatus.text = "Replenished " + ManaToHeal.ToString() +  " mana";
                        
                    //if shield, increments defense
                    } else if (RayCastData.collider.name == "Shield")
                    {
                        Shield.GetComponent<Collider>().enabled = false;
                        IncreaseDefense();
                        PlayerStatus.text = "Increased defense by " + DefenseToIncrease.ToString();

                    }
                }
            }
        }
    }

    /// <summary>
    /// The index i picks an entry in Enemies and must match the enemy button wired to it. Nothing
    /// happens unless a sword has been scratched since the last attack.
    /// </summary>
    public void ActionOnEnemy(int i)
    {
        //if you destroyed a sword with the activation of the mouse, then it becomes available,
        //also prevents you from attacking why cooldown
        if (isAttackReady)
        {
            //makes the enemy non-interactable, and then does damage
            Enemies[i].GetComponent<Button>().interactable = false;
            // The potion bonus halves after each hit, for example 25 then 12.5 then 6.25, so it
            // fades rather than ending at once.
            float total = DamageToDeal + AddedDamage;
            PlayerStatus.text = "You dealt " + total.ToString() + " damage to " + Enemies[i].Name;
            Enemies[i].TakeDamage(DamageToDeal + AddedDamage);
            if (AddedDamage > 0)
            {
                AddedDamage = AddedDamage / 2;
            }
            

            //pannels are enabled again and the sword cooldown starts
            SpellbookButton.interactable = true;
            BagButton.interactable = true;
            isAttackReady = false;
            // Ticks every 0.1 s starting now. The sword card stays scratched and disabled until
            // the countdown reaches zero and deals a new one.
            InvokeRepeating("SwordCooldown", 0f, .1f);
        }

    }

    /// <summary>
    /// Each tick shows the counter and then subtracts 0.1, rounded to one decimal; from 5 it
    /// reaches 0 after 50 ticks. A halved counter can step past zero, so the end is at zero or below.
    /// </summary>
    void SwordCooldown()
    {
        //this is the sword cooldown, activated when you hit an enemy, it decrements the counter
        //and when it gets to zero it calls the formula to choose a new sword
        Sword.GetComponentInChildren<TextMesh>().text = SwordCooldownCounter.ToString();
        SwordCooldownCounter -= .1f;

        SwordCooldownCounter = (float)(System.Math.Round(SwordCooldownCounter, 1));

        if (SwordCooldownCounter <= 0f)
        {
            SelectSword();
            CancelInvoke("SwordCooldown");
            SwordCooldownCounter = SwordCooldownCounterInit;
        }
    }

    void IncrementMana()
    {
        //when you replenish mana
        mana = mana + ManaToHeal;
        // Mana from the staff is capped at 100; potion mana below is not capped.
        if (mana > 100)
        {
            mana = 100;
        }
        //this changes the mana visual bar
        UpdateManaBar();
        //cooldown for the staff item
        InvokeRepeating("StaffCooldown", 0f, .1f);
    }

    void UpdateManaBar()
    {
        //basically just an image fill method dependent on the percentage of mana you have
        float CurrentMana;
        // Mana runs from 0 to 100, so 50 mana fills half the bar.
        CurrentMana = mana / 100;
        ManaBar.fillAmount = CurrentMana;
    }

    /// <summary>
    /// Works like SwordCooldown, but ends by dealing a new staff card.
    /// </summary>
    void StaffCooldown()
    {
        Staff.GetComponentInChildren<TextMesh>().text = StaffCooldownCounter.ToString();
        StaffCooldownCounter -= .1f;

        StaffCooldownCounter = (float)(System.Math.Round(StaffCooldownCounter, 1));

        if (StaffCooldownCounter <= 0f)
        {
            SelectStaff();
            CancelInvoke("StaffCooldown");
            StaffCooldownCounter = StaffCooldownCounterInit;
        }
    }

    void IncreaseDefense()
    {
        //when defense is increased
        TotalDefense = TotalDefense + DefenseToIncrease;
        
        //cooldown for shield item
        InvokeRepeating("ShieldCooldown", 0f, .1f);
    }

    /// <summary>
    /// Works like SwordCooldown, but ends by dealing a new shield card.
    /// </summary>
    void ShieldCooldown()
    {
        Shield.GetComponentInChildren<TextMesh>().text = ShieldCooldownCounter.ToString();
        ShieldCooldownCounter -= .1f;

        ShieldCooldownCounter = (float)(System.Math.Round(ShieldCooldownCounter, 1));

        if (ShieldCooldownCounter <= 0f)
        {
            SelectShield();
            CancelInvoke("ShieldCooldown");
            ShieldCooldownCounter = ShieldCooldownCounterInit;
        }
    }


    /// <summary>
    /// The encounter is a random text file from MonsterIndexMin up to but not including
    /// MonsterIndexMax. Its first line holds the enemy count, and its second holds comma-separated
    /// monster indexes into EnemyTexts and EnemySprites.
    /// </summary>
    void OpenCombatData()
    {
        //splitting into each line
        string[] lines = combHelper.EnemyInfo[UnityEngine.Random.Range(MonsterIndexMin, MonsterIndexMax)].text.Split('\n');

        //number of enemies is first line
        numEnemies = int.Parse(lines[0]);

        //line 2 is monster indexes, split on comma cause it'll be like 1,2,3 and such
        string[] Monsters = lines[1].Split(',');

        //int representing index of monster in list of enemies
        int indexEnemy;

        //for number of monsters
        for (int i = 0; i < numEnemies; i++)
        {
            //turn into an int
            indexEnemy = int.Parse(Monsters[i]);
            // Each enemy slot gets its stat lines from the chosen monster text. Enemies needs at
            // least numEnemies slots.
            Enemies[i].stats = combHelper.EnemyTexts[indexEnemy].ToString().Split('\n');
            Enemies[i].GetComponent<Image>().sprite = combHelper.EnemySprites[indexEnemy];
            Enemies[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Counts down on every defeat. At zero the leave button is relabelled, and OnLeave starts to
    /// work.
    /// </summary>
    public void ReportFallenFoe(int i)
    {
        //no matter how you kill them, reduces respective enemy by 1
        numEnemies--;

        //if you killed them all, give option to leave
        if (numEnemies == 0)
        {
            PlayerStatus.text = "Congratulation! You have defeated all the enemies!\nHit return to continue.";
            Leave.GetComponentInChildren<Text>().text = "Return";
        }

    }

    public void OnLeave()
    {
        if (numEnemies == 0)
        {
            // Currency is handed on through PlayerPrefs, and the manager then destroys itself,
            // leaving collection to whatever reads this key.
            PlayerPrefs.SetInt("CurrencyGain", CurrencyDropTotal);
            Destroy(gameObject);
        }
    }

    public void onSpellbook()
    {
        if (!SpellsSelect.activeInHierarchy)
        {
            //primitive, just sets the active pannel
            SpellsSelect.SetActive(true);
            MainPlayerScreen.SetActive(false);
            BagSelect.SetActive(false);
        }
        else
        {
            MainPlayerScreen.SetActive(true);
            SpellsSelect.SetActive(false);
        }
    }

    public void onBag()
    {
        if (!BagSelect.activeInHierarchy)
        {
            //every time you open the bag pannel, to account for item usage
            SpellsSelect.SetActive(false);
            MainPlayerScreen.SetActive(false);
            BagSelect.SetActive(true);
            PopulatePotions();
        }
        else
        {
            MainPlayerScreen.SetActive(true);
            BagSelect.SetActive(false);
        }
    }

    void PopulatePotions()
    {
        //populates the text that shows the user how many potions they have at bag time, text as prefab in
        //respect to each button, from child to parent
        for (int i = 1; i < 7; i++)
        {
            BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i].ToString();
        }
    }

    /// <summary>
    /// Counts are stored as strings in Inventory, so every use parses the count, lowers it by one
    /// and writes it back.
    /// </summary>
    public void OnUsePotion(int i)
    {
        //takes the potion count, converts to an int, if we have any, applies its effect and subtracts one
        //from the count
        if (int.Parse(Inventory._Inventory.Consumables[i]) > 0)
        {
            //different consumable choices
            if (i == 1)
            {
                //replenishment potion
                EnergyLevels._EnergyLevels.IncreaseEnergy(25);
                int potionCount = int.Parse(Inventory._Inventory.Consumables[i]);
                potionCount -= 1;
                Inventory._Inventory.Consumables[i] = potionCount.ToString();
                BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i];
                PlayerStatus.text = "Energy Replenished";
            } else if (i == 2)
            {
                //mana replenishment
                mana = mana + 15;
                UpdateManaBar();
                int potionCount = int.Parse(Inventory._Inventory.Consumables[i]);
                potionCount -= 1;
                Inventory._Inventory.Consumables[i] = potionCount.ToString();
                BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i];
                PlayerStatus.text = "Mana Replenished";
            } else if (i == 3)
            {
                //energy and mana replenishment
                EnergyLevels._EnergyLevels.IncreaseEnergy(50);
                mana = mana + 25;
                UpdateManaBar();
                int potionCount = int.Parse(Inventory._Inventory.Consumables[i]);
                potionCount -= 1;
                Inventory._Inventory.Consumables[i] = potionCount.ToString();
                BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i];
                PlayerStatus.text = "Energy and mana Replenished";
            } else if (i == 4)
            {
                //strong defensive
                TotalDefense = TotalDefense + 25;
                int potionCount = int.Parse(Inventory._Inventory.Consumables[i]);
                potionCount -= 1;
                Inventory._Inventory.Consumables[i] = potionCount.ToString();
                BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i];
                PlayerStatus.text = "Defense Increased";

            } else if (i == 5)
            {
                //damage increase
                AddedDamage = AddedDamage + 25;
                int potionCount = int.Parse(Inventory._Inventory.Consumables[i]);
                potionCount -= 1;
                Inventory._Inventory.Consumables[i] = potionCount.ToString();
                BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i];
                PlayerStatus.text = "Damage Increased";

            } else if (i == 6)
            {
                //half cooldown counters
                SwordCooldownCounter = SwordCooldownCounter / 2;
                ShieldCooldownCounter = ShieldCooldownCounter / 2;
                StaffCooldownCounter = StaffCooldownCounter / 2;

                // Counters here are halved without rounding; a tick that steps past zero still ends
                // the countdown.
                SwordCooldownCounterInit = SwordCooldownCounterInit / 2;
                ShieldCooldownCounterInit = ShieldCooldownCounterInit / 2;
                StaffCooldownCounterInit = StaffCooldownCounterInit / 2;

                int potionCount = int.Parse(Inventory._Inventory.Consumables[i]);
                potionCount -= 1;
                Inventory._Inventory.Consumables[i] = potionCount.ToString();
                BagSelect.transform.GetChild(i - 1).GetComponentInChildren<Text>().text = Inventory._Inventory.Consumables[i];
                PlayerStatus.text = "Cooldowns decreased";

            }
        } else
        {
            PlayerStatus.text = "You have none of these potions";
        }
    }

}
