/*
 * Shows its game object only when PlayerPrefs holds a key equal to CurioName, and hides it
 * otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class CurioVisibility : MonoBehaviour
{
    public string CurioName;

    public CurioVisibility()
    {
    }

    public virtual void Main()
    {
        if (PlayerPrefs.HasKey(this.CurioName))
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
