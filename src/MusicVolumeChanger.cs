using UnityEngine;
using UnityEngine.UI;
public class MusicVolumeChanger : MonoBehaviour
{
    public Slider slider;
    /// <summary>
    /// A value of exactly 1 is never stored, including the default set in Start; dragging the
    /// slider back to full therefore keeps the previous value.
    /// </summary>
    public void OnChanged()
    {
        if (slider.value == 1)
        {
            return;
        }
        Core.MusicVolume = slider.value;
        PlayerPrefs.SetFloat("MusicVolume", slider.value);
        
    }
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            slider.value = PlayerPrefs.GetFloat("MusicVolume");
            Core.MusicVolume = slider.value;
        }
        else
        {
            PlayerPrefs.SetFloat("MusicVolume", 1);
            slider.value = 1;
            Core.MusicVolume = slider.value;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
