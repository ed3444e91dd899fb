/*
 * Forces the attached camera to a 0.5625, or 9:16, aspect and then disables itself.
 * ExecuteInEditMode makes this also apply in the editor.
 */
using System;
using UnityEngine;

[ExecuteInEditMode, Serializable]
public class aspect : MonoBehaviour
{
    public aspect()
    {
    }

    public virtual void Awake()
    {
        GetComponent<Camera>().aspect = 0.5625f;
        enabled = false;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        GetComponent<Camera>().aspect = 0.5625f;
        enabled = false;
    }

    public virtual void Main()
    {
    }
}
