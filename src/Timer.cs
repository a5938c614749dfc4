/*
 * Runs delayed and repeating callbacks on Unity's fixed timestep. LaunchTimer creates a Timer and
 * adds it to Timers, FixedUpdate advances every timer by fixedDeltaTime, and a timer that fires
 * without Repeat removes itself through RegisterFinished. Timers count down only while Core.Main
 * is not paused. Main finds the scene's TimerLauncher on first use and caches it, so such a
 * component must exist in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerLauncher : MonoBehaviour
{
    protected static TimerLauncher _Main;

    public static TimerLauncher Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<TimerLauncher>();
            }
            return _Main;
        }
    }

    public class Timer
    {
        public delegate void Func();
        public Func func;
        public float Period;
        /// <summary>
        /// Time remaining; Period holds the full period for resets.
        /// </summary>
        public float Remaining;
        public bool Repeat;
        /// <summary>
        /// Setting this to false freezes Remaining without removing the timer.
        /// </summary>
        public bool Counting = true;

        public Timer(Func f, float Period)
        {
            this.Period = Period;
            func = f;
            Remaining = Period;
        }
        public void Reset()
        {
            Remaining = Period;
        }
        public void Stop() { if (TimerLauncher.Main != null) { TimerLauncher.Main.RegisterFinished(this); } }
        /// <summary>
        /// Fires once Remaining drops below zero, so a 0 delay fires on the first tick. A repeat
        /// restarts from the full period and drops the overshoot.
        /// </summary>
        public void Update(float f)
        {
            if (!Core.Main.Paused)
            {
                if (Counting)
                {
                    Remaining -= f;
                    if (Remaining < 0)
                    {
                        Execute();
                        if (Repeat)
                        {
                            Remaining = Period;
                        }
                        else
                        {
                            Stop();
                        }
                    }
                }
            }
           
        }
        public void Execute()
        {
            func.Invoke();
        }
    }

    public List<Timer> Timers = new List<Timer>();

    /// <summary>
    /// Returns the timer so the caller can set Repeat or Counting after launch; it starts counting
    /// on the next FixedUpdate.
    /// </summary>
    public Timer LaunchTimer(Timer.Func f, float time)
    {
        Timer t = new Timer(f, time);
        Timers.Add(t);
        return t;

    }

    void FixedUpdate()
    {
        // Iterates over a copy, because a firing timer removes itself from Timers through Stop,
        // which would change the list during the foreach and throw.
        foreach(Timer item in new List<Timer>(Timers))
        {
            item.Update(Time.fixedDeltaTime);
        }
    }

    public void RegisterFinished(Timer timer)
    {
        Timers.Remove(timer);
    }
}
