/*
 * Projectile variant that, when it dies with an explosion prefab set, spawns the weapon's child
 * projectiles in an even ring around its position before destroying itself.
 */
using UnityEngine;

public class ClusterProjectile : Projectile
{
    
    
    public override void Start()
    {
        base.Start();
        
       
    }
    public override void Death()
    {
       
        if (Explosion != null)
        {
            Instantiate(Explosion, transform.position, Quaternion.identity);
            if (Weap.Children>0)
            {
                Weapon w = ItemFactory.GenerateItemFromID(Weap.ChildWeapon) as Weapon;
                for (int i = 0; i < Weap.Children; i++)
                {
                   // Children are spaced 360/Children degrees apart: with 4 children they face 0,
                   // 90, 180 and 270 degrees.
                   ProjectileFactory.Main.CreateProjectile(Attacker, w, transform.position, null, true).transform.Rotate(0, 0, 360f/ Weap.Children*i);
                }
            }
        }
        Destroy(this.gameObject);
    }
}
