/*
 * Builds a radar from its template: rolls maximum durability within the template spread, starts
 * current durability at 50–80% of it, and shifts price by 40% of the deviation.
 */
using UnityEngine;

public class Radar : Equipment
{
    public Radar(ItemTemplate descr) : base(descr)
    {
        itemType = ItemType.Equipment;

        Type = EquipmentType.Radar;

        RadarTemplate temp = (descr as RadarTemplate);

        MaxDurability = UnityEngine.Random.Range(temp.DurabilityBase - temp.DurabilitySigma, temp.DurabilityBase + temp.DurabilitySigma);

        Durability = UnityEngine.Random.Range(0.5f, 0.8f) * MaxDurability;
        if (MaxDurability > 0.01f) { BasePrice += BasePrice * (MaxDurability - temp.DurabilityBase) / temp.DurabilityBase * 0.4f; }
    }
}
