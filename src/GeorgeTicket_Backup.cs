/*
 * Declares a Ticket subclass that adds no members of its own.
 */
using UnityEngine;

public class GeorgeTicket_Backup : Ticket 
{

}
