using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider that applies the sound volume and saves it to PlayerPrefs.
/// </summary>
public class SoundVolumeChanger : MonoBehaviour
{
    public Slider slider;
    
    public void OnChanged()
    {
        Core.SoundVolume = slider.value;
        PlayerPrefs.SetFloat("SoundVolume", slider.value);
    }
    // Start is called before the first frame update
    void Start()
    {
        // The volume is read from the stored key, or 1 is stored and used when the key is absent.
        if (PlayerPrefs.HasKey("SoundVolume"))
        {
            slider.value = PlayerPrefs.GetFloat("SoundVolume");
            Core.SoundVolume = slider.value;
        }
        else
        {
            PlayerPrefs.SetFloat("SoundVolume", 1);
            slider.value = 1;
            Core.SoundVolume = slider.value;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
