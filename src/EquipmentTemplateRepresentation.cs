/*
 * One row of a ShipEquipmentParameter: a label naming the hull slot at its index and a dropdown of
 * Main.Options, where null is shown as "None". SetSomething sends a changed choice to
 * Main.SetElement with the row index. StartValue keeps the last seen choice so an unchanged
 * selection is not sent again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentTemplateRepresentation : MonoBehaviour
{
    public EquipmentTemplate Target;
    public int TargetIndex;
    public ShipEquipmentParameter Main;
    public Text Label;

    public int StartValue = 0;

    public void Initialize(int ind, EquipmentTemplate targ)
    {
        TargetIndex = ind;
        Target = targ;

      
        
        // The label comes from the hull of the ShipTemplate that the enclosing ParameterList
        // renders, so the row must sit under one rendering a ShipTemplate.
        Label.text = (GetComponentInParent<ParameterList>().RenderObject as ShipTemplate).Hull.GetSpecificSlot(ind).ToString();
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();

        int selected = 0;
        int index = 0;
        foreach (EquipmentTemplate e in Main.Options)
        {
            if(e != null)
            {
                options.Add(new Dropdown.OptionData(e.ToString()));
                // A null target keeps selected at 0, which is the "None" entry.
                if(targ != null)
                {
                    // Matching is by ToString text. The last matching option wins.
                    if(e.ToString() == targ.ToString())
                    {
                        selected = index;
                    }
                }
            }
            else
            {
                options.Add(new Dropdown.OptionData("None"));

            }
            index++;
        }

        // Options stay aligned with Main.Options, including the null entry, so a dropdown index
        // can go straight to SetElement.
        GetComponentInChildren<Dropdown>().options = options;

        // Storing the start value lets SetSomething ignore the initial selection.
        StartValue = selected;
        GetComponentInChildren<Dropdown>().value = selected;
    }

    public void SetSomething()
    {
        if(GetComponentInChildren<Dropdown>().value != StartValue)
        {
            StartValue = GetComponentInChildren<Dropdown>().value;
            Main.SetElement(TargetIndex, GetComponentInChildren<Dropdown>().value);

        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
