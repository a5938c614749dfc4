/*
 * Fills an ArrayParameter dropdown from the scene SpaceBaseModuleTemplateBase's GetAll, labelling
 * each option with the module template's ID. Options and the dropdown share order, and the base
 * SetOptions finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArrayModuleTemplateParameter : ArrayParameter
{
    public override void SetOptions()
    {
        Options = new List<object>();
        Options.AddRange(FindObjectOfType<SpaceBaseModuleTemplateBase>().GetAll());
        List<Dropdown.OptionData> sendList = new List<Dropdown.OptionData>();
        foreach (object obj in Options)
        {
            sendList.Add(new Dropdown.OptionData((obj as SpaceBaseModuleTemplate).ID));
        }
        Chooser.GetComponent<Dropdown>().options = sendList;
        base.SetOptions();
    }
}
