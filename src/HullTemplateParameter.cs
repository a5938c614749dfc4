/*
 * Chooses a HullTemplate from all templates in the scene's HullTemplateBase, listed by ID in a
 * dropdown. The dropdown index picks from Choices, which is fetched again after the options are
 * built, so both calls must return the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HullTemplateParameter : ParameterField
{
    public object Value;
    public List<object> Choices;


    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);

        Dropdown dropdown = GetComponentInChildren<Dropdown>();

        dropdown.options.Clear();

        List<object> hulls = FindObjectOfType<HullTemplateBase>().GetAll();

        int index = 0;
        int selected = 0;
        foreach (object hull in hulls)
        {
            dropdown.options.Add(new Dropdown.OptionData((hull as HullTemplate).ID));
            // Matching is by ID, so value must be a HullTemplate. When no ID matches, the first
            // hull is selected.
            if ((hull as HullTemplate).ID == (value as HullTemplate).ID)
            {
                selected = index;
            }
            index++;

        }

        Choices = FindObjectOfType<HullTemplateBase>().GetAll();

        Value = value;


        dropdown.value = selected;
    }

    protected override object SetValue()
    {
        Dropdown dropdown = GetComponentInChildren<Dropdown>();
        Value = Choices[dropdown.value];

        return Value;
    }
}
