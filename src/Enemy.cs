/*
 * Drives one combat enemy: OnEnable parses the stats array, whose seven entries are name, hp,
 * damage, defense, attack cooldown, comma-separated abilities and a currency,min,max drop. Attack
 * then repeats every cooldown seconds against the player's EnergyLevels until TakeDamage brings hp
 * to zero, which reports the index to CombatManager, adds the drop to its total and cancels the
 * attacks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Enemy : MonoBehaviour 
{
    public List<TextAsset> EnemiesList;
    public int level;
    public float hp, damage, defense, AttackCooldown;
    public List<string> Abilities;
    public List<string> Drops;
    public string Name;
    public string[] stats;
    public CombatManager combatmanager;
    public int EnemyIndex;
    public string position;
    public int CurrencyDrop;
    public string Currency;
    void OnEnable()
    {
        Name = stats[0];
        hp = float.Parse(stats[1]);
        damage = float.Parse(stats[2]);
        defense = float.Parse(stats[3]);
        AttackCooldown = float.Parse(stats[4]);
        Abilities = new List<string>(stats[5].Split(','));
        string[] CurrencyDropped = stats[6].Split(',');
        Currency = CurrencyDropped[0];
        // Int overload, so the drop ranges from min up to max minus 1.
        CurrencyDrop = UnityEngine.Random.Range(int.Parse(CurrencyDropped[1]), int.Parse(CurrencyDropped[2]));
        InvokeRepeating("Attack", AttackCooldown, AttackCooldown);
        GetComponentInChildren<Text>().text = position + " " + Name + " has appeared!";
    }
    public void TakeDamage(float DamageTaken)
    {
        hp -= DamageTaken;
        GetComponent<Animator>().SetBool("Attacked", true);
        if (hp <= 0)
        {
            GetComponentInChildren<Text>().text = position + " " + Name + " has fallen. You have vanquished this foe!" + "\n" + Name + " has dropped " + CurrencyDrop.ToString() + " " + Currency + " currency";
            GetComponent<Animator>().SetBool("Defeated", true);
            combatmanager.ReportFallenFoe(EnemyIndex);
            combatmanager.CurrencyDropTotal += CurrencyDrop;
            CancelInvoke();
        }
        else
        {
            // A surviving enemy's button is made clickable again.
            GetComponent<Button>().interactable = true;
        }
    }
    void Attack()
    {
        GetComponent<Animator>().SetBool("Attack", true);
        float DamageDeal;
        // Equivalent to damage / (1 + 0.06 × defense): with defense 10 and damage 20 this gives 20
        // / 1.6 = 12.5, so defense shrinks damage without ever reaching zero.
        DamageDeal = (1 - combatmanager.TotalDefense * 0.06f / (1 + 0.06f * combatmanager.TotalDefense)) * damage;
        DamageDeal = (float)System.Math.Round(DamageDeal, 2);
        GetComponentInChildren<Text>().text = position + " " + Name + " dealt " + DamageDeal.ToString() + " damage to you!";
        EnergyLevels._EnergyLevels.TakeDamage(DamageDeal);
    }

    /// <summary>
    /// Clears the Attacked flag set by TakeDamage; EndAttackedAnimation below clears the Attack
    /// flag set by Attack.
    /// </summary>
    public void EndCombatAnimation()
    {
        GetComponent<Animator>().SetBool("Attacked", false);
    }
    public void EndAttackedAnimation()
    {
        GetComponent<Animator>().SetBool("Attack", false);
    }
}
