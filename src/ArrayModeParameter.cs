/*
 * Edits a list of ModeTemplate values. A dropdown offers every ControllerModeType value, and an
 * input field holds the arguments of the element at ChosenIndex. Each edit writes into that
 * element, then calls SendValue and UpdateElement. Select works the other way: it loads that
 * element's type and arguments back into the two controls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
public class ArrayModeParameter : ArrayParameter
{
    public InputField pars;
    public override void SetOptions()
    {
        Options = new List<object>();
        // Options holds the enum values in declaration order, so dropdown entry i corresponds to
        // Options[i].
        Options.AddRange(System.Enum.GetValues(typeof(ControllerModeType)).Cast<object>());
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        foreach (object obj in Options)
        {
            options.Add(new Dropdown.OptionData(obj.ToString()));
        }
        Chooser.GetComponent<Dropdown>().options = options;
        
        base.SetOptions();
    }
    public void OnInputModified()
    {
        (Values[ChosenIndex] as ModeTemplate).Arguments=pars.text;
        SendValue();
        UpdateElement();
    }
    public override void OnChoiceMade(int i)
    {
        // A negative index leaves the type unchanged, but the value is still sent and the element
        // refreshed.
        if(i>-1)
        {
            (Values[ChosenIndex] as ModeTemplate).type = (ControllerModeType)Options[i];
        }
        SendValue();
        UpdateElement();
    }
    public override void NewElement()
    {
        Values.Add(new ModeTemplate());
        SendValue();
        UpdateElement();
    }
    public override void Select(int i)
    {
        int j = 0;
        // j counts up to the option equal to the element's type; if none matches, the loop runs
        // out and j equals Options.Count.
        foreach(object mode in Options)
        {
            if(mode==null)
            {
                break;
            }
            if((ControllerModeType)mode==(Values[ChosenIndex] as ModeTemplate).type)
            {
                break;
            }
            j++;
        }
        GetComponentInChildren<Dropdown>().value = j;

        pars.text=(Values[ChosenIndex] as ModeTemplate).Arguments;
    }
}
