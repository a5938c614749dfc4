/*
 * Edits an int parameter as text in a child InputField.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntParameter : ParameterField
{
    public int Value;
    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);
        if (value is int)
        {
            Value = System.Convert.ToInt32(value);
        }
        GetComponentInChildren<InputField>().text = value.ToString();
    }
    protected override object SetValue()
    {
        try
        {
            // Text that is empty, not an integer (such as "3.5") or out of range lands in the
            // catch and gives 0.
            Value = System.Convert.ToInt32(GetComponentInChildren<InputField>().text);

        }
        catch(System.Exception)
        {
            Value = 0;
        }

        return Value;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
