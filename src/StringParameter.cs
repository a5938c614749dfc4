/*
 * Edits a string parameter in a child InputField and reads the field text back as its value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StringParameter : ParameterField
{
    public string Value;

    protected override object SetValue()
    {
        Value = GetComponentInChildren<InputField>().text;
        return Value;
    }

    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);
        // Null is shown as empty text.
        if(value == null)
        {
            value = "";
        }
        // Any other value is shown by its ToString text.
        Value = value.ToString();
        GetComponentInChildren<InputField>().text = value.ToString();

    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
