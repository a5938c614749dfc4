/*
 * Spawns a health bar for each boss that comes within Threshold units of the player's host entity.
 * Each frame, Update walks the registered mobs, and the first in-range boss that has no bar gets
 * one made from the prefab. The new bar is parented under this object and tracked in
 * MobBaseHealthBars. Nothing here removes bars or list entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossHealthBarController : MonoBehaviour
{
    public GameObject HealthBarPrefab;
    public float Threshold = 100f;
    /// <summary>
    /// Mobs to watch; only entries flagged Boss are considered, and null entries are skipped.
    /// </summary>
    public List<MobBase> MobBases = new List<MobBase>();
    /// <summary>
    /// Bars made so far; a bar whose Target is already this boss stops a second one being created.
    /// </summary>
    public List<MobBaseHealthBar> MobBaseHealthBars = new List<MobBaseHealthBar>();

    private static BossHealthBarController _main;
    public static BossHealthBarController Main
    {
        get
        {
            if (_main == null)
            {
                _main = GameObject.FindObjectOfType<BossHealthBarController>();
            }

            return _main;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.Main.person != null)
        {
            foreach (MobBase target in MobBases)
            {
                if (target != null && target.Boss)
                {
                    // Without a host entity for the player, the whole scan stops for this frame,
                    // not just this mob.
                    if (PlayerController.Main.person.Container.HostEntity == null)
                    {
                        return;
                    }

                    if (Vector3.Distance(PlayerController.Main.person.Container.HostEntity.transform.position,
                            target.transform.position) < Threshold)
                    {
                        bool exists = false;
                        foreach (MobBaseHealthBar hb in MobBaseHealthBars)
                        {
                            if (hb.Target == target)
                            {
                                exists = true;
                                break;
                            }
                        }

                        if (!exists)
                        {
                            GameObject g = Instantiate(HealthBarPrefab);
                            MobBaseHealthBar hb = g.GetComponent<MobBaseHealthBar>();
                            hb.Target = target;
                            // Passing false keeps the prefab's local position, rotation and scale
                            // relative to the new parent.
                            hb.transform.SetParent(transform, false);
                            MobBaseHealthBars.Add(hb);
                            // Returning after one spawn limits creation to one bar per frame;
                            // other bosses in range get their bars on later frames.
                            return;
                        }
                    }
                }
            }
        }
    }
}
