/*
 * Counts LifeTime down by frame time and destroys the GameObject once it falls below zero, about
 * 10 seconds by default.
 */
using UnityEngine;

public class DecayObject : MonoBehaviour
{

    public float LifeTime = 10;
    public void Update()
    {
        LifeTime -= Time.deltaTime;
        if(LifeTime < 0)
        {
            Destroy(gameObject);
        }
    }
}
