using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens one of its interface prefabs on the canvas and keeps a handle to it.
/// </summary>
public class AttachToCanvas : MonoBehaviour {

	public List<GameObject> Interfaces;
	public GameObject InterfaceHandle;

	public void CreateInterface(int i)
	{
		InterfaceHandle = Instantiate (Interfaces [i]);
		InterfaceHandle.transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform, false);
	}
}
