/*
 * Engine equipment: the constructor rolls forward, backward and sideways thrust, durability and
 * price from an EngineTemplate, and Request answers threat, thrust, dash and movement-stat
 * requests on top of the base mass answer. Thrust requests wear durability while the game is not
 * paused, and once durability reaches zero they deliver reduced output. A dash clears the dash
 * flag and costs 0.3 durability, then StartReload launches a DashCooldown timer whose callback,
 * Reload, sets the flag again.
 */
using MoonSharp.Interpreter;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Engine : Equipment
{
    public float ForwardThrust;
    public float BackwardThrust;
    public float SidewaysThrust;
    public float DashCooldown;
    [SerializeField]
    public bool dashAvailable
    {
        get
        {
            return _dashAvailable;
        }
        set
        {
            _dashAvailable = value;
        }
    }
    private bool _dashAvailable = true;
    /// <summary>
    /// This constructor sets no stats, so all thrust values stay zero.
    /// </summary>
    public Engine(string descr) : base(descr)
    {
        _dashAvailable = true;
    }
    public Engine(ItemTemplate temp) : base(temp)
    {

        // A template of another type leaves Type, stats and durability unset.
        if (temp is EngineTemplate)
        {
            Type = EquipmentType.Engine;
            itemType = ItemType.Equipment;

            EngineTemplate tempData = (temp as EngineTemplate);

            ForwardThrust = Random.Range(tempData.ForwardSpeedBase - tempData.ForwardSpeedSigma, tempData.ForwardSpeedBase + tempData.ForwardSpeedSigma);
            BackwardThrust = Random.Range(tempData.BackwardSpeedBase - tempData.BackwardSpeedSigma, tempData.BackwardSpeedBase + tempData.BackwardSpeedSigma);
            SidewaysThrust = Random.Range(tempData.SidewaysSpeedBase - tempData.SidewaysSpeedSigma, tempData.SidewaysSpeedBase + tempData.SidewaysSpeedSigma);
            DashCooldown = tempData.DashCooldown;
            MaxDurability = Random.Range(tempData.DurabilityBase - tempData.DurabilitySigma, tempData.DurabilityBase + tempData.DurabilitySigma);
            Durability = Random.Range(0.5f, 0.8f) * MaxDurability;
            _dashAvailable = true;
            TechLevel = tempData.TechLevel;

            // Each line scales the price by 40% of a relative deviation, compounding: BasePrice
            // 100 with durability 110 against a base of 100 gives 104, then forward thrust 90
            // against a base of 100 gives 104 − 4.16 = 99.84.
            if (MaxDurability > 0.01f) { BasePrice += BasePrice * (MaxDurability - tempData.DurabilityBase) / tempData.DurabilityBase * 0.4f; }
            BasePrice += BasePrice * (ForwardThrust - tempData.ForwardSpeedBase) / tempData.ForwardSpeedBase * 0.4f;
            BasePrice += BasePrice * (BackwardThrust - tempData.BackwardSpeedBase) / tempData.BackwardSpeedBase * 0.4f;
            BasePrice += BasePrice * (SidewaysThrust - tempData.SidewaysSpeedBase) / tempData.SidewaysSpeedBase * 0.4f;
        }
    }

    public override void RequestAttention(UpdateReason reason)
    {
        base.RequestAttention(reason);
    }

    public override List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> retv = base.Request(request);

        if (request is GetThreatRequest)
        {
            // Threat grows with total thrust: 100 in each direction gives 1 + 300/600 = 1.5.
            retv.Add(new GetThreatData(1 + (BackwardThrust + SidewaysThrust + ForwardThrust) / 600));
        }

        if (request is ThrustRequest)
        {
            float multiplyer = 1;
            // Only engines with MaxDurability above 0.01 can wear out; at zero, durability is
            // clamped and thrust is cut to 30%.
            if (Durability <= 0 && MaxDurability > 0.01f)
            {
                Durability = 0;
                multiplyer = 0.3f;
                // ThrustRequest is never a ShootWeaponRequest here, so this branch changes nothing
                // and the thrust data below is added at the reduced multiplyer.
                if (Durability <= 0 && MaxDurability > 0.01f)
                {
                    Durability = 0;
                    if (request is ShootWeaponRequest)
                    {
                        if ((request as ShootWeaponRequest).Attacker is Ship)
                        {
                            // only allow affilliated pirates to be endless
                            if ((((request as ShootWeaponRequest).Attacker as Ship).Passengers.Passengers[0].controller is ArtificialController))
                            {
                                Durability = 0.75f * MaxDurability;
                                multiplyer = 1f;
                            }
                        }
                        else
                        {
                            Durability = MaxDurability;
                        }
                    }
                }
            }
            else
            {
                // Wear is per request, so one thrust request per frame drains one durability point
                // every five seconds of unpaused play.
                if (!Core.Main.Paused) { Durability -= Time.deltaTime / 5; }
            }
            ThrustData tmp = new ThrustData();
            Vector2 vec = (request as ThrustRequest).Direction;
            // x uses sideways thrust and y uses forward or backward thrust by its sign: direction
            // (0.5, −1) with Sideways 40 and Backward 20 gives (20, −20) before the multiplier.
            tmp.Thrust = vec.x * SidewaysThrust * Vector2.right;
            if (vec.y > 0)
            {
                tmp.Thrust += vec.y * ForwardThrust * Vector2.up;
            }
            else
            {
                tmp.Thrust += vec.y * BackwardThrust * Vector2.up;
            }
            tmp.Thrust *= multiplyer;
            retv.Add(tmp);
        }

        if(request is DashItemRequest)
        {
            // Dash vectors are built like thrust but at full strength, without the 30% cut.
            if (dashAvailable && Durability > 0)
            {
                DashData temp = new DashData();
                Vector2 vec = (request as DashItemRequest).Direction;
                temp.DashResult = vec.x * SidewaysThrust * Vector2.right;
                if (vec.y > 0)
                {
                    temp.DashResult += vec.y * ForwardThrust * Vector2.up;
                }
                else
                {
                    temp.DashResult += vec.y * BackwardThrust * Vector2.up;
                }
                retv.Add(temp);
                // Clearing the flag before StartReload blocks further dashes until the
                // DashCooldown timer calls Reload.
                _dashAvailable = false;
                if (!Core.Main.Paused) { Durability -= 0.3f; }
                StartReload();
            }
            else
            {
                Debug.Log("Dash is not recharged yet");
            }
        }

        // Reports the raw rolled thrust values, unaffected by durability.
        if(request is DataRequestMove)
        {
            DataReturnMove temp = new DataReturnMove();

            temp.SidewaysThrust = SidewaysThrust;
            temp.BackwardThrust = BackwardThrust;
            temp.ForwardThrust = ForwardThrust;

            retv.Add(temp);
        }



        return retv;
    }

    public override string ShortParams()
    {

        return base.ShortParams();
    }

    public float GetReloadTime() { return DashCooldown; }

    public void StartReload()
    {
        TimerLauncher.Main.LaunchTimer(Reload, GetReloadTime());
    }
    public void Reload()
    {
            _dashAvailable = true;
    }


    public override string GetShortDescription()
    {
        return base.GetShortDescription() + " \n" +
            "Forward: " + ((int)ForwardThrust).ToString() + " \n" +
            "Sideways: " + ((int)SidewaysThrust).ToString() + " \n" +
            "Backwards " + ((int)BackwardThrust).ToString("d") + " \n" +
            "Roll Cooldown: " + DashCooldown.ToString("0.00") + " sec. \n";
    }
}
