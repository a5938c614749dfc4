/*
 * Template for weapon equipment. It holds damage ranges, shot counts and timing, reload, recoil,
 * range, lifetime, charge, child weapon, dispersion, homing and splash values. Built from a
 * generic item template, it sets the type to Equipment and Weapon, copies conditions and prints
 * its ID with an IT_E_W_ prefix.
 */
using System;
using UnityEngine;

public class WeaponTemplate : EquipmentTemplate
{
    public WeaponType weaponType;
    public float MinDamageMean;
    public float MinDamageDelta;
    public float MaxDamageMean;
    public float MaxDamageDelta;
    /// <summary>
    /// Unless overridden, a weapon fires one shot with 0.1 between shots and a lifetime of 2.
    /// </summary>
    public int NumberOfShots = 1;
    public float TimeBetweenShots = 0.1f;
    public float MeanReloadTime;
    public float SigmaReloadTime;
    public float RecoilForce;
    public float Range;
    public float LifeTime = 2;
    public bool LifeDependsOnCharge;
    public bool ReloadDependsOnLifetime;
    public int Children;
    public string ChildWeapon;
    public WeaponChargeType ChargeType;
    public float ChargeDuration;
    public float Dispersion;
    public float HomingDistance;
    public float SplashRadius;

    /// <summary>
    /// Sets only the type fields and conditions; all weapon stats keep their defaults until set
    /// elsewhere.
    /// </summary>
    public WeaponTemplate(ItemTemplate item) : base(item)
    {
        ItemType = global::ItemType.Equipment;
        Type = EquipmentType.Weapon;
        Conditions = item.Conditions;
    }

    public WeaponTemplate(string s) : base(s)
    {
    }
    
    override public string ToString()
    {
        return "IT_E_W_" + ID;
    }

}
