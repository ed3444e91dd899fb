using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the cost and weariness change of a pill. It has no behaviour of its own.
/// </summary>
public class Pill : MonoBehaviour {
    public int Cost;
    public float WearinessIncrease = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
