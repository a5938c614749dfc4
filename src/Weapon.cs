/*
 * Weapon equipment: the constructor rolls damage, reload time and durability from a
 * WeaponTemplate, and Request answers threat and shoot requests. A shot clears ReadyToShoot,
 * stores the request in req, fires once at once and schedules the rest of the burst; each shot
 * reads req to place a projectile at the attacker through ProjectileFactory. Reload, called by
 * timers launched from StartReload, makes the weapon ready again and refills the burst. A worn-out
 * weapon answers only the base mass request.
 */
using MoonSharp.Interpreter;
using System.Collections.Generic;
using UnityEngine;

public class Weapon : Equipment
{
    public WeaponType weaponType;
    public float MaxDamage;
    public float MinDamage;
    public float LifeTime = 2;
    public float Recoil;

    public float ReloadTime;
    public float Range;
    public int Children;

    public string ChildWeapon;

    /// <summary>
    /// StartReload launches no new timer while this is set; Reload clears it.
    /// </summary>
    private bool reloading;

    public WeaponChargeType ChargeType;
    public float ChargeDuration;
    public int NumberOfShots = 1;
    public float TimeBetweenShots = 0.1f;
    public float Dispersion;
    public float HomingDistance;
    public float SplashRadius;

    public bool LifeDependsOnCharge;

    public bool ReloadDependsOnLifetime;

    protected int numberOfShotsLeft {
        get
        {
            return _numberOfShotsLeft;
        }
        set
        {
            _numberOfShotsLeft = value;
        }
    }

    /// <summary>
    /// Shots still to fire in the current burst; Reload refills it.
    /// </summary>
    protected int _numberOfShotsLeft = 1;

    public bool ReadyToShoot = true;
    public Weapon(ItemTemplate descr) : base(descr)
    {
        itemType = ItemType.Equipment;

        Type = EquipmentType.Weapon;

        var temp = (descr as WeaponTemplate);

        Children = temp.Children;
        ChildWeapon = temp.ChildWeapon;

        weaponType = temp.weaponType;

        MaxDamage = UnityEngine.Random.Range(temp.MaxDamageMean - temp.MaxDamageDelta, temp.MaxDamageMean + temp.MaxDamageDelta);
        MinDamage = UnityEngine.Random.Range(temp.MinDamageMean - temp.MinDamageDelta, temp.MinDamageMean + temp.MinDamageDelta);
        Recoil = temp.RecoilForce;

        ReloadTime = Random.Range(temp.MeanReloadTime - temp.SigmaReloadTime, temp.MeanReloadTime + temp.SigmaReloadTime);

        ChargeType = temp.ChargeType;
        ChargeDuration = temp.ChargeDuration;

        NumberOfShots = temp.NumberOfShots;

        TimeBetweenShots = temp.TimeBetweenShots;
        Dispersion = temp.Dispersion;
        HomingDistance = temp.HomingDistance;
        SplashRadius = temp.SplashRadius;
        LifeTime = temp.LifeTime;

        Range = temp.Range;

        ReloadDependsOnLifetime = temp.ReloadDependsOnLifetime;
        LifeDependsOnCharge = temp.LifeDependsOnCharge;

        numberOfShotsLeft = NumberOfShots;

        TechLevel = temp.TechLevel;

        MaxDurability = Random.Range(temp.DurabilityBase - temp.DurabilitySigma, temp.DurabilityBase + temp.DurabilitySigma);

        Durability = Random.Range(0.5f, 0.8f) * MaxDurability;

        // Launches a 0.3-second timer to Reload; until it fires, StartReload calls launch nothing.
        StartReload(0.3f);

        if (MaxDurability > 0.01f) { BasePrice += BasePrice * (MaxDurability - temp.DurabilityBase) / temp.DurabilityBase * 0.4f; }
        // Price compounds 40% of each relative deviation, so a reload time 20% above the mean
        // raises price by 8%, as higher damage does.
        BasePrice += BasePrice * (MaxDamage - temp.MaxDamageMean) / temp.MaxDamageMean * 0.4f;
        BasePrice += BasePrice * (ReloadTime - temp.MeanReloadTime) / temp.MeanReloadTime * 0.4f;
    }

    public float GetReloadTime() { return ReloadTime; }

    public void StartReload()
    {
        if(!reloading)
        {
            TimerLauncher.Main.LaunchTimer(Reload, GetReloadTime());
            reloading = true;
        }
    }

    public void StartReload(float delay)
    {
        if (!reloading)
        {
            TimerLauncher.Main.LaunchTimer(Reload, delay);
            reloading = true;
        }
    }
    public void Reload()
    {
        ReadyToShoot = true;
        reloading = false;
        numberOfShotsLeft = NumberOfShots;
    }

    public ShootWeaponRequest req;

    public override List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> retv = base.Request(request);

        // A weapon with MaxDurability at or below 0.01 never takes this branch. A broken weapon
        // skips threat and shooting for this request, but a shoot request restores its durability
        // for attackers that are not a Ship and for AI-controlled ships.
        if (Durability <= 0 && MaxDurability > 0.01f) 
        {
            Durability = 0;
            if (request is ShootWeaponRequest)
            {
                if((request as ShootWeaponRequest).Attacker is Ship)
                {
                    // only allow affilliated pirates to be endless
                    if((((request as ShootWeaponRequest).Attacker as Ship).Passengers.Passengers[0].controller is ArtificialController))
                    {
                        Durability = 0.75f*MaxDurability;
                    }
                } else
                {
                    Durability = MaxDurability;
                }
            }
            return retv;
        }

        if (request is GetThreatRequest)
        {
            // Average damage over 100, times ReloadTime in tenths of a second: damage 10–30 with
            // reload 0.5 gives 1 + 0.2 × 5 = 2.
            retv.Add(new GetThreatData(1 + (MaxDamage + MinDamage) / 2 / 100 * ReloadTime/0.1f));
        }

        if (request is ShootWeaponRequest && ReadyToShoot)
        {
            ReadyToShoot = false;
            req = request as ShootWeaponRequest;
            // The special request fires its own multi-projectile pattern for the first shot only;
            // the rest of the burst uses the plain Shoot.
            if(req is ShootWeaponRequestSpecial)
            {
                Shoot((req as ShootWeaponRequestSpecial).offset, (req as ShootWeaponRequestSpecial).rot, (req as ShootWeaponRequestSpecial).num);
            }
            else
            {
                Shoot();
            }
            // Wear is charged once per request, equal to ReloadTime, regardless of how many
            // projectiles follow.
            Durability -= ReloadTime;
            numberOfShotsLeft--;
            if (numberOfShotsLeft > 0)
            {
                // With NumberOfShots 3 and TimeBetweenShots 0.1, the remaining shots fire at 0.1
                // and 0.2 s; each reads req at the moment it fires.
                for(int i = 0; i < numberOfShotsLeft; i++)
                {
                    TimerLauncher.Main.LaunchTimer(Shoot, (i + 1) * TimeBetweenShots);
                }
            }
        }
        
        return retv;
    }

    /// <summary>
    /// Returns the 1-based position of the slot holding this weapon in the attacker ship's
    /// WeaponSlots, the slot count if none holds it, and 0 with no request or a non-Ship attacker.
    /// </summary>
    public int GetNum()
    {
        int retv = 0;
        if(req != null && req.Attacker != null)
        {
            if (req.Attacker is Ship)
            {
                foreach (var a in (req.Attacker as Ship).WeaponSlots)
                {
                    retv++;
                    if (a.localContainer.Items.Count > 0 && (a.localContainer.Items[0]) == this) { break; }
                }
            }
        }


        return retv;
    }
    public void Shoot()
    {
        // Same slot position as GetNum; slot stays 0 for a non-Ship attacker, which gives an
        // offset of +1/3.
        int slot = 0;
        if (req.Attacker == null) { return; }
        if (req.Attacker is Ship)
        {
            foreach (var a in (req.Attacker as Ship).WeaponSlots)
            {
                slot++;
                if (a.localContainer.Items.Count > 0 && (a.localContainer.Items[0]) == this) { break; }
            }
        }

        // Alternates sides with spread growing in powers of two: slot 1 gives -2/3, slot 2 gives
        // +2/3, slot 3 gives -4/3.
        float offset = Mathf.Pow(-1, slot) * Mathf.Pow(2, (slot + 1) / 2) / 3;

        switch (weaponType)
        {
            case WeaponType.Kinetic:
            case WeaponType.Ray:
                {
                    // Spawns 2.5 units ahead along the attacker's up axis, shifted sideways by
                    // offset along its right axis.
                    ProjectileFactory.Main.CreateProjectile(req.Attacker, this, 
                        req.Attacker.transform.position 
                        + req.Attacker.transform.up * 2.5f + req.Attacker.transform.right * offset, null, false, 0f);
                    break;
                }
            default:
                {
                    ProjectileFactory.Main.CreateProjectile(req.Attacker, this, 
                        req.Attacker.transform.position 
                        + req.Attacker.transform.up * 2.5f + req.Attacker.transform.right * offset, null, false, 0f);
                    break;
                }
        }
        
    }

    /// <summary>
    /// Places NProj projectiles evenly on a circle around the attacker, with no projectile for
    /// NProj 0. The radius is offset's length and its direction is unused; angles start at rotation
    /// and use world axes, not the ship's. With NProj 4 and rotation 0 they sit at 0, 90, 180 and
    /// 270 degrees, each turned to rot − 90.
    /// </summary>
    public void Shoot(Vector2 offset, float rotation, int NProj = 1)
    {
        if (req.Attacker == null) { return; }

        switch (weaponType)
        {
            case WeaponType.Kinetic:
            case WeaponType.Ray:
                {
                    for(int i = 0; i < NProj; i++)
                    {
                        float rot = rotation + 360f / NProj * i;
                        // deviation from ship axis; alpha_hor
                        Vector2 startPoint = (Vector2)req.Attacker.transform.position + offset.magnitude * Mathf.Cos(rot * Mathf.Deg2Rad) * Vector2.right
                            + offset.magnitude * Mathf.Sin(rot * Mathf.Deg2Rad) * Vector2.up;
                        ProjectileFactory.Main.CreateProjectile(req.Attacker, this, startPoint, null,false, -90 + rot);
                    }
                    break;
                }
            default:
                {
                    for (int i = 0; i < NProj; i++)
                    {
                        float rot = rotation + 360f / NProj * i;

                        Vector2 startPoint = (Vector2)req.Attacker.transform.position + offset.magnitude * Mathf.Cos(rot * Mathf.Deg2Rad) * Vector2.right
                            + offset.magnitude * Mathf.Sin(rot * Mathf.Deg2Rad) * Vector2.up;

                        ProjectileFactory.Main.CreateProjectile(req.Attacker, this, startPoint, null, false, -90 + rot);
                    }
                    break;
                }
        }
    }

    public override string GetItemTypeText()
    {
        // Adds the weapon type on a second line after the equipment type text.
        return base.GetItemTypeText() + "\n" + weaponType.ToString();
    }

    public override string ShortParams()
    {
        return base.ShortParams();
    }

    public override string GetShortDescription()
    {
        string retv = base.GetShortDescription() + "\n";

        retv += "Type: " + weaponType.ToString() + "\n";
        retv += "Damage: " + ((int)MinDamage).ToString() + "-" + ((int)MaxDamage).ToString();
        if (NumberOfShots > 1)
        {
            retv += " x" + NumberOfShots.ToString();
        }
        retv += "\n";
        retv += "Reload: " + ReloadTime.ToString("0.00") + " sec. \n";

        // Charge weapons get an extra line; other charge details are not shown.
        if(ChargeType != WeaponChargeType.None)
        {
            retv += "Charge weapon \n";
        }

        return retv;
    }
}
