/*
 * Edits a ship's equipment list with one dropdown row per slot. Initialize keeps a reference to
 * the given list, builds Options from all equipment templates with null at index 0, and then
 * builds the rows. UpdateRepresentation destroys the old rows and creates one
 * EquipmentTemplateRepresentation per element, stacked downward under ReprParent. A row reports a
 * choice through SetElement, which writes Options[choice] into Values and sends the value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipEquipmentParameter : ParameterField
{
    public List<EquipmentTemplate> Values;
    public List<EquipmentTemplateRepresentation> representations;
    public List<EquipmentTemplate> Options;

    public Transform ReprParent;
    public GameObject EquipReprPrefab;

    public float DownOffset;
    public Vector3 ConstOffset;

    public override void Initialize(string name, object value)
    {

        // base.Initialize is not called. Only the label is set here.
        Label.text = name;

        // If value is not a List<EquipmentTemplate>, Values becomes null.
        Values = value as List<EquipmentTemplate>;

        // Options must exist before the rows are built, because each row fills its dropdown from
        // Main.Options.
        SetOptions();
        UpdateRepresentation();
        

    }

    public void UpdateRepresentation()
    {
        int c = representations.Count;
        for(int i = 0; i < c; i++)
        {
            // Index 0 is removed c times, which empties the whole list.
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);

        }

        c = 0;
        int j = 0;
        foreach(EquipmentTemplate t in Values)
        {
            GameObject newObj = Instantiate(EquipReprPrefab);
            newObj.transform.SetParent(ReprParent);
            newObj.transform.position = ReprParent.position;
            // Row j sits (prefab height + DownOffset) * j below ReprParent, plus ConstOffset. For
            // example, height 30 and DownOffset 5 put row 2 at 70 units down.
            newObj.transform.position += Vector3.down * (EquipReprPrefab.GetComponent<RectTransform>().rect.height + DownOffset) * j + ConstOffset;
            EquipmentTemplateRepresentation rep = newObj.GetComponent<EquipmentTemplateRepresentation>();
            // Grows ReprParent to fit j + 1 rows, ending at (height + DownOffset) * count. With no
            // elements it is left unchanged.
            ReprParent.GetComponent<RectTransform>().sizeDelta = new Vector2(ReprParent.GetComponent<RectTransform>().sizeDelta.x,
                (EquipReprPrefab.GetComponent<RectTransform>().rect.height + DownOffset) * (j + 1));
            // Must be set before Initialize, which reads Main.Options.
            rep.Main = this;
            representations.Add(rep);
            rep.Initialize(j, t);
            j++;
        }
        
    }

    protected override object SetValue()
    {
        return Values;
    }

    public void SetElement(int ind, int choice)
    {
        // Choice 0 writes null, which is an empty slot.
        Values[ind] = Options[choice];
        SendValue();
        
    }

    public void SetOptions()
    {
        Options = FindObjectOfType<ItemTemplateBase>().GetAllEquipment();
        // This null is the "None" entry the rows show first.
        Options.Insert(0, null);
    }
}
