/*
 * Cycles a lens flare's colour around the hue wheel. A background thread steps one channel by one
 * unit every 100 ms through six phases, and a repeating call turns the three levels into the
 * flare's Color. The levels and state are shared between the two threads without locking.
 */
using System;
using System.Threading;
using UnityEngine;

[Serializable]
public class EyeballColorChange : MonoBehaviour
{
    public int RedLevel;
    public int GreenLevel;
    public int BlueLevel;
    public Thread ColorChangeThread;
    public LensFlare flare;
    public int state;

    public EyeballColorChange()
    {
    }

    public virtual void Start()
    {
        // The levels change on a separate thread, while UpdateEye copies them to the flare every
        // 0.1 s. The thread runs until the eye is destroyed and never keeps the app alive.
        this.ColorChangeThread = new Thread(new ThreadStart(this.ColorChange));
        this.ColorChangeThread.IsBackground = true;
        this.ColorChangeThread.Start();
        this.InvokeRepeating("UpdateEye", 0f, 0.1f);
    }

    public virtual void ColorChange()
    {
        // The condition is checked once per 100 ms step, so the loop ends at most one sleep after
        // OnDestroy clears the field.
        while (this.ColorChangeThread != null)
        {
            // Starting from red 255, green 0, blue 0, the phases pass through yellow, green, cyan,
            // blue and magenta, and phase 5 returns to red. Each phase takes 255 steps, or about
            // 25.5 s, so a full cycle takes about 153 s.
            if (this.state == 0)
            {
                this.GreenLevel = this.GreenLevel+1;
                if (this.GreenLevel >= 255)
                {
                    this.state = this.state+1;
                }
            }
            else if (this.state == 1)
            {
                this.RedLevel = this.RedLevel-1;
                if (this.RedLevel <= 0)
                {
                    this.state = this.state+1;
                }
            }
            else if (this.state == 2)
            {
                this.BlueLevel = this.BlueLevel+1;
                if (this.BlueLevel >= 255)
                {
                    this.state = this.state+1;
                }
            }
            else if (this.state == 3)
            {
                this.GreenLevel = this.GreenLevel-1;
                if (this.GreenLevel <= 0)
                {
                    this.state = this.state+1;
                }
            }
            else if (this.state == 4)
            {
                this.RedLevel = this.RedLevel+1;
                if (this.RedLevel >= 255)
                {
                    this.state = this.state+1;
                }
            }
            else if (this.state == 5)
            {
                this.BlueLevel = this.BlueLevel-1;
                if (this.BlueLevel <= 0)
                {
                    this.state = 0;
                }
            }
            Thread.Sleep(100);
        }
    }

    public virtual void UpdateEye()
    {
        // Dividing by 255f maps each 0 to 255 level into Color's 0 to 1 range, so a level of 128
        // becomes about 0.502.
        this.flare.color = new Color(this.RedLevel / 255f, this.GreenLevel / 255f, this.BlueLevel / 255f);
    }

    public virtual void OnDestroy()
    {
        // A null field makes the loop condition false, which stops the background thread.
        this.ColorChangeThread = null;
    }

    public virtual void Main()
    {
        this.flare = this.GetComponent<LensFlare>();
        // Red starts full, so phase 0 only has to raise green to reach yellow.
        this.RedLevel = 255;
    }
}
