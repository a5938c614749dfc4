/*
 * Loads the stored music volume into Core.MusicVolume on start, writing a default of 1 if none
 * exists, and then drives this object's AudioSource from that shared value every frame.
 */
using UnityEngine;

public class MusicVolumeAdjuster : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            Core.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        }
        else
        {
            PlayerPrefs.SetFloat("MusicVolume",1);
            Core.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        }
    }

    // Update is called once per frame
    void Update()
    {
     // The shared volume is scaled down, so a setting of 1 plays at 0.12 and 0.5 at 0.06.
     GetComponent<AudioSource>().volume = Core.MusicVolume*0.12f;   
    }
}
