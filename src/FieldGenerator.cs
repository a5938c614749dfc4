/*
 * A shield that absorbs damage from tempCapacity. Each hit lowers capacity and starts or restarts
 * a RechargeTime delay. When that delay fires, Reload starts a Recharge loop every half second
 * that adds capacity until it reaches RechargeCapacity, wearing durability by the same amount. A
 * new hit stops the loop and restarts the delay. Requests report threat, the capacity for damage
 * handling, and shield values for the hull display.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldGenerator : Equipment, Damageable
{
    public float RechargeCapacity;
    public float RechargeTime;
    public float RechargeRate;

    public float tempCapacity;

    public float tempTimeSinceLastHit;

    public TimerLauncher.Timer timerReload;
    public TimerLauncher.Timer timerRecharge;

    public FieldGenerator(ItemTemplate descr) : base(descr)
    {
        itemType = ItemType.Equipment;
        Type = EquipmentType.ShieldGenerator;

        FieldGeneratorTemplate temp = (descr as FieldGeneratorTemplate);

        RechargeCapacity = UnityEngine.Random.Range(temp.MeanRechargeCapacity - temp.SigmaRechargeCapacity, temp.MeanRechargeCapacity + temp.SigmaRechargeCapacity);
        RechargeTime = UnityEngine.Random.Range(temp.MeanRechargeTime - temp.SigmaRechargeTime, temp.MeanRechargeTime + temp.SigmaRechargeTime);
        RechargeRate = UnityEngine.Random.Range(temp.MeanRechargeRate - temp.SigmaRechargeRate, temp.MeanRechargeRate + temp.SigmaRechargeRate);

        // A new generator starts fully charged.
        tempCapacity = RechargeCapacity;

        TechLevel = temp.TechLevel;

        MaxDurability = UnityEngine.Random.Range(temp.DurabilityBase - temp.DurabilitySigma, temp.DurabilityBase + temp.DurabilitySigma);

        Durability = UnityEngine.Random.Range(0.5f, 0.8f) * MaxDurability;

        if (MaxDurability > 0.01f) { BasePrice += BasePrice * (MaxDurability - temp.DurabilityBase) / temp.DurabilityBase * 0.4f; }

    }

    public void Repair(float f)
    {
        tempCapacity += f;
    }

    public void Damage(float f) 
    {
        tempTimeSinceLastHit = 0;
        tempCapacity -= f;

        // Stopping the recharge means capacity stops rising until a full RechargeTime passes
        // without another hit.
        if(timerRecharge != null) { timerRecharge.Stop(); }

        if (timerReload == null)
        {
            timerReload = TimerLauncher.Main.LaunchTimer(Reload, RechargeTime);
        }
        else
        {
            timerReload.Reset();
        }

    }

    public void Reload()
    {
        // Clearing the reference makes the next hit launch a fresh delay timer instead of
        // resetting a finished one.
        timerReload = null;
        timerRecharge = TimerLauncher.Main.LaunchTimer(Recharge, 0.5f);
    }

    public void Recharge()
    {
        if (tempCapacity < RechargeCapacity)
        {
            // Each tick gains RechargeRate × deltaTime × 60, so rate 0.5 at a 1/60 s frame adds
            // 0.5 every half second; the last step can carry capacity past RechargeCapacity.
            tempCapacity += RechargeRate * Time.deltaTime * 60;
            timerRecharge = TimerLauncher.Main.LaunchTimer(Recharge, 0.5f);
            Durability -= RechargeRate * Time.deltaTime * 60;
        }
    }
    public override List<DataReturn> Request(DataRequest request)
    {

        List<DataReturn> retv = base.Request(request);

        if (request is GetThreatRequest)
        {
            // Threat is 1 when the shield is empty and 2 when it is full.
            retv.Add(new GetThreatData(1 + tempCapacity/RechargeCapacity));
        }

        if(request is TakeDamageRequest)
        {
            retv.Add(new TakeDamageData(this, tempCapacity));
        }

        if(request is GetHullHealthRequest)
        {
            GetHullHealthData a = new GetHullHealthData();
            a.CurrentShield = tempCapacity;
            a.MaxShield = RechargeCapacity;
            retv.Add(a);
        }

        return retv;
    }

    public override string ShortParams()
    {
        return base.ShortParams();
    }

    public override string GetShortDescription()
    {
        return base.GetShortDescription() + " \n" +
            "Capacity: " + ((int)RechargeCapacity).ToString() + " \n" +
            "Recharge speed: " + RechargeRate.ToString("0.00") + " \n" +
            "Time after hit: " + RechargeTime.ToString("0.00") + " \n";
    }
}
