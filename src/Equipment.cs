/*
 * Backs a shop button for one weapon or shield: Start disables it in single player when Name
 * already appears in any owned swords, shields or staves list, and each Buy method charges the
 * price, records Name in its list, disables the button and saves. The three Buy methods differ
 * only in which list and which save call they use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Equipment : MonoBehaviour
{
    public float DamageMod, ManaMod, DefenseMod;
    public string Name;
    public long price;
    void Start()
    {
		if (!Controls2_0._Controls.isMultiplayer) {
			if (Inventory._Inventory.Swords.Contains (Name)) {
				GetComponent<Button> ().interactable = false;
			}
			if (Inventory._Inventory.Shields.Contains (Name)) {
				GetComponent<Button> ().interactable = false;
			}
			if (Inventory._Inventory.Staves.Contains (Name)) {
				GetComponent<Button> ().interactable = false;
			}
		}
    }
    public void BuySword()
    {
        // Money must exceed the price strictly, so 100 money cannot buy a 100-price item.
        if (Controls2_0._Controls.money > price)
        {
            // Spent money is added to Networth, and DisplayMoney is synced to the new balance.
            Controls2_0._Controls.money -= price; Controls2_0._Controls.Networth += price; Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.GetComponent<Inventory>().Swords.Add(Name);
            // The list stays sorted after each purchase.
            Controls2_0._Controls.GetComponent<Inventory>().Swords.Sort();
            GetComponent<Button>().interactable = false; Controls2_0._Controls.UpdateMoney(0);
            // The list is saved before the general game save.
            SaveLoad.SaveSwords();
            SaveLoad.SaveGame();
        }
    }
    public void BuyStaff()
    {
        if (Controls2_0._Controls.money > price)
        {
            Controls2_0._Controls.money -= price; Controls2_0._Controls.Networth += price; Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.GetComponent<Inventory>().Staves.Add(Name);
            Controls2_0._Controls.GetComponent<Inventory>().Staves.Sort();
            GetComponent<Button>().interactable = false; Controls2_0._Controls.UpdateMoney(0);
            SaveLoad.SaveStaves();
            SaveLoad.SaveGame();
        }
    }
    public void BuyShield()
    {
        if (Controls2_0._Controls.money > price)
        {
            Controls2_0._Controls.money -= price; Controls2_0._Controls.Networth += price; Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
            Controls2_0._Controls.GetComponent<Inventory>().Shields.Add(Name);
            Controls2_0._Controls.GetComponent<Inventory>().Shields.Sort();
            GetComponent<Button>().interactable = false; Controls2_0._Controls.UpdateMoney(0);
            SaveLoad.SaveShields();
            SaveLoad.SaveGame();
        }
    }
}
