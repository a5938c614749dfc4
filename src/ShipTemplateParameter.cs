/*
 * Chooses a ShipTemplate from all templates in the scene's ShipTemplateBase, listed by ID in a
 * dropdown. The dropdown index picks from Choices, which is fetched again after the options are
 * built, so both calls must return the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipTemplateParameter : ParameterField
{
    public object Value;
    public List<object> Choices;


    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);

        Dropdown dropdown = GetComponentInChildren<Dropdown>();

        dropdown.options.Clear();

        List<object> ships = FindObjectOfType<ShipTemplateBase>().GetAll();

        int index = 0;
        int selected = 0;
        foreach (object ship in ships)
        {
            dropdown.options.Add(new Dropdown.OptionData((ship as ShipTemplate).ID));
            // Matching is by ID, so value must be a ShipTemplate. When no ID matches, the first
            // ship is selected.
            if ((ship as ShipTemplate).ID == (value as ShipTemplate).ID)
            {
                selected = index;
            }
            index++;

        }

        Choices = FindObjectOfType<ShipTemplateBase>().GetAll();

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
