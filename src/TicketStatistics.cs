/*
 * Serializable record pairing a ticket's price with its name.
 */
using UnityEngine;

[System.Serializable]
public class TicketStatistics {
	public int price;
	public string Name;
}
