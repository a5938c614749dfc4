/*
 * Fills an ArrayParameter dropdown with every value of the enum held in the inherited type field,
 * labelling each option with ToString, then passes on to the base SetOptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ArrayEnumParameter : ArrayParameter
{

    public System.Type enumType;

    void Start()
    {
        
    }

    public override void SetOptions()
    {
        Options = new List<object>();
        // Options and the dropdown list share order, so an option index maps back to its value.
        Options.AddRange(System.Enum.GetValues(type).Cast<object>().ToList());
        List<Dropdown.OptionData> sendList = new List<Dropdown.OptionData>();
        foreach (object obj in Options)
        {
            sendList.Add(new Dropdown.OptionData(obj.ToString()));
        }
        Chooser.GetComponent<Dropdown>().options = sendList;
        base.SetOptions();
    }

    void Update()
    {
        
    }
}
