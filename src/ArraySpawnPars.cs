/*
 * Specialises the list editor for SpawnParams elements. Options are the MannedShipBase templates,
 * shown by name in the Chooser dropdown, and the element list shows each entry's EntToSpawn text.
 * Choosing writes the template name, the Condition text and a parsed Probability into the selected
 * entry, then sends the value and refreshes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ArraySpawnPars : ArrayParameter
{
    public InputField Probability, Condition;

    public override void SetOptions()
    {
        // Rebuilt on each call, so dropdown positions follow the order GetAll returns.
        Options = new List<object>();
        Options.AddRange(FindObjectOfType<MannedShipBase>().GetAll());

        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();

        foreach(object o in Options)
        {
            options.Add(new Dropdown.OptionData((o as MannedShipTemplate).ToString()));
        }

        Chooser.GetComponent<Dropdown>().options = options;

        base.SetOptions();
    }

    /// <summary>
    /// i is applied to DatabaseCollection.Main.mshipTemplates.Templates, not to Options, so it
    /// picks the right template only when both list them in the same order.
    /// </summary>
    public override void OnChoiceMade(int i)
    {
        (Values[ChosenIndex] as SpawnParams).EntToSpawn = DatabaseCollection.Main.mshipTemplates.Templates[i].ToString();
        (Values[ChosenIndex] as SpawnParams).Condition = Condition.text;
        // Text that cannot be parsed keeps the old probability. Condition is always overwritten.
        if (float.TryParse(Probability.text, out float probability)) (Values[ChosenIndex] as SpawnParams).Probability = probability;
        SendValue();
        UpdateElement();
    }

    public override void UpdateElement()
    {
        // The base call already sends a list, and it is replaced here by the EntToSpawn names.
        base.UpdateElement();
        List<object> objs = new List<object> ();

        foreach(object v in Values)
        {
            objs.Add((v as SpawnParams).EntToSpawn);
        }
        ElementList.SendList(objs);
    }

    public override void NewElement()
    {
        Values.Add(new SpawnParams());
        UpdateElement();
        SendValue();
    }

    public override void Initialize(string name, object value)
    {
        type = value.GetType().GetGenericArguments()[0];

        // base.Initialize already copies the items and calls SetOptions. Both are repeated below
        // before EntToSpawn names are shown instead of the objects.
        base.Initialize(name, value);

        System.Collections.IList valueList = value as System.Collections.IList;
        Values = new List<object>();
        Values.AddRange(valueList.Cast<object>());

        SetOptions();

        List<object> objs = new List<object>();

        foreach (object v in Values)
        {
            objs.Add((v as SpawnParams).EntToSpawn);
        }
        ElementList.SendList(objs);
    }

    /// <summary>
    /// Matches by EntToSpawn text, and also fills Condition and Probability from element i.
    /// </summary>
    public override void Select(int i)
    {
        int n = 0;
        foreach (object o in Options)
        {
            if (o == null)
            {
                break;
            }
            if (o.ToString() == (Values[i] as SpawnParams).EntToSpawn)
            {
                break;

            }
            n++;
        }

        Condition.text = (Values[i] as SpawnParams).Condition;
        Probability.text = (Values[i] as SpawnParams).Probability.ToString();
    

        GetComponentInChildren<Dropdown>().value = n;
    }
}
