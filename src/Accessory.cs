/*
 * Builds an accessory from its template: rolls a random maximum durability within the template
 * spread, starts current durability at 50–80% of it, and shifts price by 40% of the deviation.
 */
using UnityEngine;

public class Accessory : Equipment
{
    public Accessory(ItemTemplate descr) : base(descr)
    {
        itemType = ItemType.Equipment;

        Type = EquipmentType.Accessories;

        AccessoryTemplate temp = (descr as AccessoryTemplate);

        MaxDurability = UnityEngine.Random.Range(temp.DurabilityBase - temp.DurabilitySigma, temp.DurabilityBase + temp.DurabilitySigma);

        Durability = UnityEngine.Random.Range(0.5f, 0.8f) * MaxDurability;
        if (MaxDurability > 0.01f) { BasePrice += BasePrice * (MaxDurability - temp.DurabilityBase) / temp.DurabilityBase * 0.4f; }
    }
}
