/*
 * Destroys the whole GameObject that holds this component when SelfDestroy is called.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour {

	public void SelfDestroy() {
		Destroy (this.gameObject);
	}

}
