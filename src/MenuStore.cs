/*
 * Runs a coin shop screen that steps through a catalogue of items held in parallel lists, shows
 * the selected one, and sells it in lots of 1, 5 or 10. Owned counts and the coin balance are kept
 * in the "MenuItems" and "Coins" files under the persistent data path. Each purchase writes both
 * files and then rereads the balance. Buying takes two steps: a Purchase button records the lot
 * size and shows a confirm prompt, then ConfirmPurchase carries out the matching purchase. After
 * each change, every buy button is enabled only if the current balance covers its price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MenuStore : MonoBehaviour {
    /// <summary>
    /// Holds one entry per line of the MenuItems file, each an integer count stored as text; index
    /// k matches entry k of the sprite, name, description and cost lists.
    /// </summary>
    public string[] CurrentItemsCount;
    public List<Sprite> ItemSprites = new List<Sprite>();
    public List<string> ItemDescriptions = new List<string>();
    public List<string> ItemNames = new List<string>();
    public List<int> ItemCosts = new List<int>();
    public Text CoinsText;
    public Image ItemImage;
    public Text ItemText;
    public Button PurchaseButton;
    public Button Purchase5Button;
    public Button Purchase10Button;
    public Button ConfirmPurchaseButton;
    public Text ConfirmPurchaseText;
    /// <summary>
    /// These are price multipliers for lots. A lot of 5 costs floor(cost*5*0.90) and a lot of 10
    /// costs floor(cost*10*0.75), so with a cost of 7 that is floor(31.5)=31 and floor(52.5)=52
    /// coins.
    /// </summary>
    private float FiveDiscount = .90f;
    private float TenDiscount = .75f;

    /// <summary>
    /// Index of the item on display, shared by every method that reads the parallel lists.
    /// </summary>
    public int i;
    /// <summary>
    /// Lot size staged by the last Purchase button; ConfirmPurchase acts only on 1, 5 or 10.
    /// </summary>
    private int numToBuy;
    private int coins;

    void Start() {
        i = 0;

        // Must be read before UpdateItem, which shows CurrentItemsCount[i] as the owned count.
        CurrentItemsCount = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "MenuItems"));
        
        UpdateItem();

        ConfirmPurchaseText.text = string.Empty;
        ConfirmPurchaseButton.gameObject.SetActive(false);
    }

    void OnEnable() {
        // Reloads the balance from the Coins file each time the menu is shown, then hides any
        // pending confirmation and re-evaluates which lot sizes are affordable.
        UpdateCoins();
        ConfirmPurchaseText.text = string.Empty;
        ConfirmPurchaseButton.gameObject.SetActive(false);

        if (coins >= ItemCosts[i]) {
            PurchaseButton.interactable = true;
        } else {
            PurchaseButton.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount)) {
            Purchase5Button.interactable = true;
        } else {
            Purchase5Button.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 10) * TenDiscount)) {
            Purchase10Button.interactable = true;
        } else {
            Purchase10Button.interactable = false;
        }
    }

    private void UpdateCoins() {
        coins = int.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "Coins")).Trim());

        // The custom format "##,###" renders 0 as an empty string, so zero is printed plainly;
        // 12345 becomes "12,345".
        if (coins == 0) {
            CoinsText.text = coins.ToString();
        } else {
            CoinsText.text = coins.ToString("##,###");
        }
    }

    private void UpdateItem() {
        ItemImage.sprite = ItemSprites[i];
        ItemText.text = ItemNames[i] + "\n\n" + ItemDescriptions[i] + "\n\nYou own: " + CurrentItemsCount[i] + "\nPrice: " + ItemCosts[i].ToString() + " coins";

        PurchaseButton.GetComponentInChildren<Text>().text = "1 for\n" + ItemCosts[i].ToString() + " Coins";
        Purchase5Button.GetComponentInChildren<Text>().text = "5 for\n" + Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount).ToString() + " Coins";
        Purchase10Button.GetComponentInChildren<Text>().text = "10 for\n" + Mathf.Floor((ItemCosts[i] * 10) * TenDiscount).ToString() + " Coins";
    }

    public void NextItem() {
        // Wraps forward, so with 4 items index 3 moves to 0. ItemDescriptions.Count is taken as
        // the item count, so every parallel list must be at least that long.
        i = (i + 1) % ItemDescriptions.Count;
        ConfirmPurchaseText.text = string.Empty;
        ConfirmPurchaseButton.gameObject.SetActive(false);

        UpdateItem();

        if (coins >= ItemCosts[i]) {
            PurchaseButton.interactable = true;
        } else {
            PurchaseButton.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount)) {
            Purchase5Button.interactable = true;
        } else {
            Purchase5Button.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 10) * TenDiscount)) {
            Purchase10Button.interactable = true;
        } else {
            Purchase10Button.interactable = false;
        }
    }

    public void PreviousItem() {
        i -= 1;
        ConfirmPurchaseText.text = string.Empty;
        ConfirmPurchaseButton.gameObject.SetActive(false);

        // Wraps backward: index 0 becomes -1 here and is then set to the last item.
        if (i < 0) {
            i = ItemDescriptions.Count - 1;
        }

        UpdateItem();

        if (coins >= ItemCosts[i]) {
            PurchaseButton.interactable = true;
        } else {
            PurchaseButton.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount)) {
            Purchase5Button.interactable = true;
        } else {
            Purchase5Button.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 10) * TenDiscount)) {
            Purchase10Button.interactable = true;
        } else {
            Purchase10Button.interactable = false;
        }
    }

    public void Purchase1() {
        // Only stages the lot and asks for confirmation; nothing is charged until ConfirmPurchase.
        numToBuy = 1;
        ConfirmPurchaseText.text = "Buy 1 for " + ItemCosts[i].ToString() + " Coins?";
        ConfirmPurchaseButton.gameObject.SetActive(true);
    }

    public void Purchase5() {
        numToBuy = 5;
        ConfirmPurchaseText.text = "Buy 5 for " + Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount).ToString() + " Coins?";
        ConfirmPurchaseButton.gameObject.SetActive(true);
    }

    public void Purchase10() {
        numToBuy = 10;
        ConfirmPurchaseText.text = "Buy 10 for " + Mathf.Floor((ItemCosts[i] * 10) * TenDiscount).ToString() + " Coins?";
        ConfirmPurchaseButton.gameObject.SetActive(true);
    }

    public void PurchaseItem() {
        // Charges the single price and adds one to the owned count, then saves both files before
        // the display is refreshed.
        coins -= ItemCosts[i];
        CurrentItemsCount[i] = (int.Parse(CurrentItemsCount[i])+1).ToString();

        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "MenuItems"), CurrentItemsCount);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Coins"),
            coins.ToString());

        UpdateItem();
        // Rereads the balance from the file just written and reformats the coin label.
        UpdateCoins();

        if (coins >= ItemCosts[i]) {
            PurchaseButton.interactable = true;
        } else {
            PurchaseButton.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount)) {
            Purchase5Button.interactable = true;
        } else {
            Purchase5Button.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 10) * TenDiscount)) {
            Purchase10Button.interactable = true;
        } else {
            Purchase10Button.interactable = false;
        }
    }

    public void Purchase5Item() {
        // Charges the same floored lot price that the 5 button shows, cast to int.
        coins -= (int) Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount);
        CurrentItemsCount[i] = (int.Parse(CurrentItemsCount[i]) + 5).ToString();

        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "MenuItems"), CurrentItemsCount);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Coins"),
            coins.ToString());

        UpdateItem();
        UpdateCoins();

        if (coins >= ItemCosts[i]) {
            PurchaseButton.interactable = true;
        } else {
            PurchaseButton.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount)) {
            Purchase5Button.interactable = true;
        } else {
            Purchase5Button.interactable = false;
        }
        
        if (coins >= Mathf.Floor((ItemCosts[i] * 10) * TenDiscount)) {
            Purchase10Button.interactable = true;
        } else {
            Purchase10Button.interactable = false;
        }
    }

    public void Purchase10Item() {
        // Follows the same flow as Purchase5Item, using the 10-lot price and count.
        coins -= (int) Mathf.Floor((ItemCosts[i] * 10) * TenDiscount);
        CurrentItemsCount[i] = (int.Parse(CurrentItemsCount[i]) + 10).ToString();

        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "MenuItems"), CurrentItemsCount);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Coins"),
            coins.ToString());

        UpdateItem();
        UpdateCoins();

        if (coins >= ItemCosts[i]) {
            PurchaseButton.interactable = true;
        } else {
            PurchaseButton.interactable = false;
        }

        if (coins >= Mathf.Floor((ItemCosts[i] * 5) * FiveDiscount)) {
            Purchase5Button.interactable = true;
        } else {
            Purchase5Button.interactable = false;
        }
        
        if (coins >= Mathf.Floor((ItemCosts[i] * 10) * TenDiscount)) {
            Purchase10Button.interactable = true;
        } else {
            Purchase10Button.interactable = false;
        }
    }

    public void ConfirmPurchase() {
        if (numToBuy == 1) {
            PurchaseItem();
        } else if (numToBuy == 5) {
            Purchase5Item();
        } else if (numToBuy == 10) {
            Purchase10Item();
        }

        // Clearing the lot size means a further call without a new Purchase choice changes
        // nothing.
        numToBuy = 0;
        ConfirmPurchaseText.text = "Thank you!";
        ConfirmPurchaseButton.gameObject.SetActive(false);
    }
}
