using UnityEngine;

public class DieInTenSeconds : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Calls the single-argument helper below by name, which destroys the whole GameObject.
		Invoke ("Destroy", 10);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Destroy()
	{
		Destroy (this.gameObject);
	}
}
