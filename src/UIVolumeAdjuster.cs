using UnityEngine;

public class UIVolumeAdjuster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // On first launch full volume is saved, so later runs always read a stored value.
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
        // Applied every frame, so volume changes made elsewhere take effect without a reload.
        GetComponent<AudioSource>().volume = Core.SoundVolume;
    }
}
