/*
 * Holds a mode and a priority, with empty virtual callbacks for completion, interruption,
 * postponement and failure that subclasses fill in.
 */
using MoonSharp.Interpreter;
using UnityEngine;

[MoonSharpUserData]
public class Goal : MonoBehaviour
{
    public ControllerMode ModeForAchieving;
    public float Priority;


    public virtual void OnCompleted()
    {

    }

    public virtual void OnInterrupted()
    {

    }

    public virtual void OnPostponed()
    {

    }

    public virtual void OnFailed()
    {

    }

}
