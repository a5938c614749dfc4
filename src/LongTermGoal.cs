/*
 * Runs a sequence of mode templates with a shared context. currentStep points to the next template
 * to build, and GetNextGoal turns it into a live mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class LongTermGoal 
{
    public List<ModeTemplate> modes = new List<ModeTemplate>();

    public string ID;

    public Context context = new Context();

    private int _currentStep;

    public int currentStep
    {
        get
        {
            return _currentStep;
        }
        set
        {
            _currentStep = value;
        }
    }

    /// <summary>
    /// Looks up the template by ID in the goal database. An unknown ID gives a goal with no steps.
    /// </summary>
    public LongTermGoal(string s, Context cont) : this(DatabaseCollection.Main.goalBase.GetFromID(s), cont)
    {

    }

    public LongTermGoal(LongTermGoalTemplate tmp, Context cont)
    {
        
        context = cont;
        if (tmp != null)
        {
            ID = tmp.ID; modes.AddRange(tmp.templates);
        }
    }

    public virtual void OnTaken(Ship sh)
    {

    }

    public ControllerMode GetNextGoal()
    {
        // Returns null when the step is out of range, including after InterruptWithMode has
        // stepped back below zero.
        if (currentStep < modes.Count && currentStep >= 0)
        {
            return ControllerMode.ConstructFromTemplate(modes[currentStep], context);
        }
        return null;
    }
}
