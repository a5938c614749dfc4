/*
 * Defines the message types passed to Request methods. Each DataRequest subclass carries the
 * inputs of a query or command, and each DataReturn subclass carries one answer in the returned
 * list. Receivers choose how to handle a request by casting it with as, so one object can answer
 * several request kinds, and a request it does not recognise yields no returns. The classes only
 * hold public fields and do no work themselves. For example, MobBase turns a DamageRequest into a
 * TakeDamageRequest to itself and spends the damage across the TakeDamageData answers.
 */
using UnityEngine;

public class ShootWeaponRequest : DataRequest //Shoots the specified weapon
{
    public Entity Target;
    public Entity Attacker;
    public ShootWeaponRequest(Entity at ,Entity t)
    {
        Target = t;
        Attacker = at;
    }
}

/// <summary>
/// Used by MobBase.RotationalFire, which passes an offset of dist along Vector2.up, the rotation
/// stored for that phase and a count; num defaults to 1, but the constructor always overwrites it.
/// </summary>
public class ShootWeaponRequestSpecial : ShootWeaponRequest //Shoots the specified weapon
{
    public Vector2 offset;

    public float rot;
    public int num = 1;
    public ShootWeaponRequestSpecial(Entity at, Entity t, Vector2 offset, float rot, int num) : base(at, t)
    {
        Target = t;
        Attacker = at;
        this.offset = offset;
        this.rot = rot;
        this.num = num;
    }
}

public class ShootRequest : DataRequest
{
    public int Slot;
    public ShootRequest(int slot)
    {
        Slot = slot;
    }
}

/// <summary>
/// Damage is a mutable field: MobBase.Request subtracts from it as each taker absorbs its share, so
/// a caller that reuses the request afterwards sees the reduced value.
/// </summary>
public class DamageRequest : DataRequest
{
    public float Damage;
    public Entity Attacker;
    public DamageRequest(float dmg, Entity at)
    {
        Damage = dmg;
        Attacker = at;
    }
}

public class GetShieldsDataRequest : DataRequest //gets the max shields and current shields
{
 
    public GetShieldsDataRequest()
    {

    }
}

public class RepairRequest : DataRequest
{
    public float Health;


    public RepairRequest(float health)
    {
        Health = health;
    }
}

public class GetHealthToRepair : DataRequest
{

    public GetHealthToRepair()
    {

    }
}

public class ReturnHealthToRepair : DataReturn
{
    
    public Damageable Taker;
    public float DamageTaken;
    public ReturnHealthToRepair(Damageable t, float dmg)
    {
        Taker = t;
        DamageTaken = dmg;
    }
}


public class GetHullHealthRequest : DataRequest // gets the max health and current health
{

    public GetHullHealthRequest()
    {

    }
}

/// <summary>
/// MobBase answers this with one TakeDamageData whose DamageTaken of 100000 is the most that taker
/// absorbs from a single hit.
/// </summary>
public class TakeDamageRequest : DataRequest  //takes the max damage for this object
{
    public TakeDamageRequest()
    {
      
    }
}


public class MoveRequest : DataRequest // the object tries to move
{
    public Vector2 Direction;
    public MoveRequest( Vector2 dir)
    {
        Direction = dir;
    }
}

public class DashRequest : DataRequest // the object tries to dash
{
    public Vector2 Direction;
    public DashRequest(Vector2 dir)
    {
        Direction = dir;
    }
}

public class DashItemRequest : DataRequest // equipment dash
{
    public Vector2 Direction;
    public DashItemRequest(Vector2 Dir)
    {
        Direction = Dir;
    }
}
public class InitializeRequest : DataRequest
{
    void Start()
    {

    }

    void Update()
    {

    }
    public InitializeRequest()
    {
     
    }


    
}

public class GetThreatRequest : DataRequest
{

    public GetThreatRequest()
    {

    }
}

public class MassRequest : DataRequest
{

    public MassRequest()
    {

    }
}

public class QuestTick : DataRequest
{
    public QuestTick()
    {

    }
}

public class TakeDamageData : DataReturn
{
    public Damageable Taker;
    public float DamageTaken;
    public TakeDamageData(Damageable t, float dmg)
    {
        Taker = t;
        DamageTaken = dmg;
    }
}


public class GetThreatData : DataReturn
{
    public  float Threat;
    public GetThreatData(float thr)
    {
        Threat = thr;
    }
}



public class ThrustRequest : DataRequest 
{
    public Vector2 Direction;

}

/// <summary>
/// Also carries shield fields, so a single return can report hull and shield values together.
/// </summary>
public class GetHullHealthData : DataReturn //gets the max health and current health
{
    public float MaxShield;
    public float CurrentShield;
 
    public float MaxHealth;
    public float CurrentHealth;

    public GetHullHealthData() 
    {

    }
}

public class DashData : DataReturn
{
    public Vector2 DashResult;
    public DashData()
    {

    }
}

public class MassData : DataReturn
{
    public float mass;
}

public class ThrustData : DataReturn
{
    public Vector2 Thrust;
}
