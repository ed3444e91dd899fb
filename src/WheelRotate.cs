/*
 * Sets the rigidbody moving at -10 along x and spinning at 10 around z, so it travels left while
 * turning.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelRotate : MonoBehaviour
{
    public WheelRotate()
    {
    }

    public virtual void Main()
    {
        Vector3 v = GetComponent<Rigidbody>().velocity;
        v.x = -10;
        GetComponent<Rigidbody>().velocity = v;
        Vector3 spin = GetComponent<Rigidbody>().angularVelocity;
        spin.z = 10;
        GetComponent<Rigidbody>().angularVelocity = spin;
    }
}
