/*
 * Scene singleton that spawns projectiles: it picks the first prefab whose Projectile type matches
 * the weapon's type, instantiates it and copies the weapon's stats onto it before its Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileFactory : MonoBehaviour
{
    private static ProjectileFactory _Main;
    public static ProjectileFactory Main { get {
            if (_Main == null)
            {
                _Main = FindObjectOfType<ProjectileFactory>();
            }
            return _Main;
        } }
    public List<GameObject> ProjectilePrefabs;
    /// <summary>
    /// Normal shots take the attacker's rotation and child shots take identity, and any non-zero
    /// rot overrides both as an absolute angle. Returns null when no prefab matches the weapon
    /// type.
    /// </summary>
    public Projectile CreateProjectile(Entity attacker, Weapon weap, Vector3 pos, Entity target = null, bool child = false, float rot = 0)
    {
        foreach(GameObject go in ProjectilePrefabs)
        {
            if(go.GetComponent<Projectile>().type == weap.weaponType)
            {
                Quaternion rotation = Quaternion.identity;
                if (!child)
                {
                    rotation = attacker.transform.rotation;
                }
                if (rot != 0)
                {
                    rotation= Quaternion.Euler(0, 0, rot);
                }
                GameObject proj = Instantiate(go, pos,rotation);
                proj.GetComponent<Projectile>().Attacker = attacker;
                proj.GetComponent<Projectile>().Child = child;
                proj.GetComponent<Projectile>().Target = target;
                // Damage is rolled once per projectile within the weapon's range; WeaponNum is the
                // weapon's number minus one so it indexes PlayerController.HoldFire.
                proj.GetComponent<Projectile>().Damage = Random.Range(weap.MinDamage, weap.MaxDamage);
                proj.GetComponent<Projectile>().LifeTime = weap.LifeTime;
                proj.GetComponent<Projectile>().chType = weap.ChargeType;
                proj.GetComponent<Projectile>().ChargeTime = weap.ChargeDuration;
                proj.GetComponent<Projectile>().WeaponNum = weap.GetNum()-1;
                proj.GetComponent<Projectile>().SplashRadius = weap.SplashRadius;
                proj.GetComponent<Projectile>().ScatterAngle = weap.Dispersion;
                proj.GetComponent<Projectile>().Range = weap.Range;
                proj.GetComponent<Projectile>().Weap = weap;
                return proj.GetComponent<Projectile>();
            }

        }
        return null;

    }
}
