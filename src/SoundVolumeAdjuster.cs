using UnityEngine;

/// <summary>
/// Loads the saved sound volume into Core when the scene starts, storing 1 first if nothing has
/// been saved.
/// </summary>
public class SoundVolumeAdjuster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("SoundVolume"))
        {
            Core.SoundVolume = PlayerPrefs.GetFloat("SoundVolume");
        }
        else
        {
            PlayerPrefs.SetFloat("SoundVolume", 1);
            Core.SoundVolume = PlayerPrefs.GetFloat("SoundVolume");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
