/*
 * Tests a float read from the Context under ParameterName against ParameterValue with the chosen
 * comparison, and falls back to the base OptionCondition when that comparison does not pass.
 */
using UnityEngine;
using MoonSharp.Interpreter;

public class ConditionNumericValue : OptionCondition
{
    public enum Condition { Higher, Lower, Equal, NotEqual }
    public Condition SatisfyCondition = Condition.Higher;
    public string ParameterName;
    public float ParameterValue;

    public override bool GetSatisfied(Context context, string info)
    {
        var value = context.GetObject<float>(ParameterName);
        // Higher also accepts an equal value: with ParameterValue 5, a value of 5 passes. A
        // missing key reads as 0.
        if (SatisfyCondition == Condition.Higher && value >= ParameterValue)
            return true;
        if (SatisfyCondition == Condition.Lower && value < ParameterValue)
            return true;
        // Equal and NotEqual both use a 0.001 tolerance, so values exactly 0.001 apart satisfy
        // neither.
        if (SatisfyCondition == Condition.Equal && Mathf.Abs(value - ParameterValue) < 0.001f)
            return true;
        if (SatisfyCondition == Condition.NotEqual && Mathf.Abs(value - ParameterValue) > 0.001f)
            return true;

        return base.GetSatisfied(context, info);
    }
}
