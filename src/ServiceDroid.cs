/*
 * Builds a service droid from its template with a rolled repair rate, post-hit delay and
 * durability, and adjusts price by durability alone. Its short parameters add the repair rate.
 */
using UnityEngine;

public class ServiceDroid : Equipment
{
    public float RepairRate;
    public float AfterHitTime;
    public ServiceDroid(ItemTemplate descr) : base(descr)
    {

        itemType = ItemType.Equipment;

        Type = EquipmentType.ServiceDroid;

        ServiceDroidTemplate temp = (descr as ServiceDroidTemplate);

        RepairRate = UnityEngine.Random.Range(temp.MeanRepairRate - temp.SigmaRepairRate, temp.MeanRepairRate + temp.SigmaRepairRate);
        AfterHitTime = UnityEngine.Random.Range(temp.MeanTimeAfterHit - temp.SigmaTimeAfterHit, temp.MeanTimeAfterHit + temp.SigmaTimeAfterHit);

        TechLevel = temp.TechLevel;

        MaxDurability = UnityEngine.Random.Range(temp.DurabilityBase - temp.DurabilitySigma, temp.DurabilityBase + temp.DurabilitySigma);

        Durability = UnityEngine.Random.Range(0.5f, 0.8f) * MaxDurability;
        // Only durability affects price: durability 10% above the base adds 4%.
        if (MaxDurability > 0.01f) { BasePrice += BasePrice * (MaxDurability - temp.DurabilityBase) / temp.DurabilityBase * 0.4f; }
    }

    public override string ShortParams()
    {
        // Appends to the base text, which already carries its own <Repair> durability entry.
        return base.ShortParams() + "<Repair>     " + RepairRate.ToString();
    }
}
