/*
 * Chooses a PersonTemplate from all templates in the scene's PeopleTemplateBase, listed by ID in a
 * dropdown. The dropdown index picks from Choices, which is fetched again after the options are
 * built, so both calls must return the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PersonTemplateParameter : ParameterField
{
    public object Value;
    public List<object> Choices;


    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);

        Dropdown dropdown = GetComponentInChildren<Dropdown>();

        dropdown.options.Clear();

        List<object> persons = FindObjectOfType<PeopleTemplateBase>().GetAll();

        int index = 0;
        int selected = 0;
        foreach (object person in persons)
        {
            dropdown.options.Add(new Dropdown.OptionData((person as PersonTemplate).ID));
            // Matching is by ID, so value must be a PersonTemplate. When no ID matches, the first
            // person is selected.
            if ((person as PersonTemplate).ID == (value as PersonTemplate).ID)
            {
                selected = index;
            }
            index++;

        }

        Choices = FindObjectOfType<PeopleTemplateBase>().GetAll();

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
