/*
 * Finds the object tagged with s at start and hides it; Enable shows it again and destroys Parent.
 */
using UnityEngine;

public class Misc_ : MonoBehaviour {
    public GameObject Parent;
    public string s;
    private GameObject GO;
    // Use this for initialization
    void Start () {
        GO = GameObject.FindGameObjectWithTag(s);
        GO.SetActive(false);
    }

    public void Enable()
    {
        GO.SetActive(true);
        Destroy(Parent);
    }
}
