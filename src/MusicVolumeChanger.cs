using UnityEngine;
using UnityEngine.UI;
public class MusicVolumeChanger : MonoBehaviour
{
    public Slider slider;
    public void OnChanged()
    {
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
