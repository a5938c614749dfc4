/*
 * Fills an ArrayParameter dropdown with whatever the scene's HullTemplateBase returns from GetAll,
 * labelling each option with its ToString. Options keeps the same order as the dropdown, then the
 * base SetOptions runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArrayHullParameter : ArrayParameter
{

    public System.Type enumType;

    void Start()
    {
        
    }

    public override void SetOptions()
    {
        Options = new List<object>();
        Options.AddRange(FindObjectOfType<HullTemplateBase>().GetAll());
        List<Dropdown.OptionData> sendList = new List<Dropdown.OptionData>();
        foreach (object obj in Options)
        {
            sendList.Add(new Dropdown.OptionData(obj.ToString()));
        }
        Chooser.GetComponent<Dropdown>().options = sendList;
        base.SetOptions();
    }
}
