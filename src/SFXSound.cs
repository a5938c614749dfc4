/*
 * One pooled sound player whose volume falls off with distance from the pool's listener. Played
 * for a distance, it sets the volume once. Played for a Transform, it follows that target each
 * frame, updating the volume, and stops once the target moves beyond MaxDistance.
 */
using UnityEngine;

public class SFXSound : MonoBehaviour
{
   public float MaxDistance = 100;
    public float DistanceScaling = 10;
    public float MaxVolume = 1;
    public AudioSource source;
    public Transform target;

    public void Play(float distance)
    {
        if (!source.isPlaying)
        {
            // Volume is DistanceScaling over distance, capped at MaxVolume and scaled by
            // Core.SoundVolume. With a DistanceScaling of 10, a distance of 20 gives about 0.5,
            // and a distance of 5 gives 2, which is capped to 1.
            source.volume = Mathf.Clamp(DistanceScaling / (distance + 0.01f), 0, MaxVolume) * Core.SoundVolume;
            source.Play();
        }
    }
    public void Play(Transform targ)
    {
        if (Vector3.Distance(SFXPool.instance.listener.transform.position, targ.position) > MaxDistance)
        {
            return;
        }
        
        if (!source.isPlaying)
        {
            target = targ;
            // The volume is not set here; Update sets it from the target's distance on the next
            // frame.
            source.Play();
        }
    }
    void Start()
    {

    }

    public bool IsOccupied()
    {
        return source.isPlaying;
    }
    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            if (source.isPlaying)
            {
                float dist = Vector3.Distance(SFXPool.instance.listener.transform.position, target.position);
                if (dist > MaxDistance)
                {
                    target = null;
                    source.Stop();
                }
                else
                {
                    source.volume = Mathf.Clamp(DistanceScaling / (dist + 0.01f), 0, MaxVolume) * Core.SoundVolume;
                }
               

            }
            else
            {
                // Once playback ends, the target is released so the sound counts as free for the
                // pool.
                target = null;
            }


        }
        // A looping sound without a target is stopped, so looping only continues while it follows
        // a target.
        if ((target == null) && (source.loop))
        {
            source.Stop();
        }
    }
}
