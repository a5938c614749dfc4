/*
 * Fills an ArrayParameter dropdown from the scene ItemTemplateBase's full list, labelling each
 * option with the template's ID. Options keeps the same order, then the base SetOptions runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ArrayItemTemplateParameter : ArrayParameter
{
    public override void SetOptions()
    {
        Options = new List<object>();
        Options.AddRange(FindObjectOfType<ItemTemplateBase>().GetFullList());
        List<Dropdown.OptionData> sendList = new List<Dropdown.OptionData>();
        foreach (object obj in Options)
        {
            sendList.Add(new Dropdown.OptionData((obj as ItemTemplate).ID));
        }
        Chooser.GetComponent<Dropdown>().options = sendList;
        base.SetOptions();
    }
}
