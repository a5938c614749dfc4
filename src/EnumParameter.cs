/*
 * Shows an enum parameter as a dropdown of every value of its enum type and maps the chosen index
 * back to the enum value.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnumParameter : ParameterField
{
    public object Value;
    public object[] Choices;


    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);

        Dropdown dropdown = GetComponentInChildren<Dropdown>();

        dropdown.options.Clear();

        System.Array enVals = System.Enum.GetValues(value.GetType());

        int index = 0;
        int selected = 0;
        foreach(object enVal in enVals)
        {
            dropdown.options.Add(new Dropdown.OptionData(enVal.ToString()));
            // Selection is by name text. With no match, index 0 is selected.
            if(enVal.ToString() == value.ToString())
            {
                selected = index;
            }
            index++;
        }
        Value = value;

    
        dropdown.value = selected;
    }

    protected override object SetValue()
    {
        Dropdown dropdown = GetComponentInChildren<Dropdown>();

        // The dropdown index is used on Enum.GetValues in the same order that filled the options,
        // so the third option gives the third value returned.
        Value = System.Enum.GetValues(Value.GetType()).GetValue(dropdown.value);

        return Value;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
