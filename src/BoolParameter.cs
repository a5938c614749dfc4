/*
 * Shows a bool parameter as a child Toggle and reads the toggle state back as its value.
 */
using UnityEngine;
using UnityEngine.UI;


public class BoolParameter : ParameterField
{
    public bool Value;

    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);
        if(value is int)
        {
            Value = System.Convert.ToBoolean(value);
        }
        // Handles both bool and int input. Convert.ToBoolean turns any nonzero int into true, so 2
        // gives true and 0 gives false.
        GetComponentInChildren<Toggle>().isOn = Value = System.Convert.ToBoolean(value);
    }
    protected override object SetValue()
    {

        Value = GetComponentInChildren<Toggle>().isOn;
        return Value;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
