using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mouse sensitivity slider stored in PlayerPrefs, with a default of 1.
/// </summary>
public class MSChanger : MonoBehaviour
{
    public Slider slider;
    bool FirstChange = true;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("MouseSensitivity"))
        {
            slider.value = PlayerPrefs.GetFloat("MouseSensitivity");
            Core.MouseSensitivity = slider.value;
        }
        else
        {
            PlayerPrefs.SetFloat("MouseSensitivity", 1);
            slider.value = 1;
            Core.MouseSensitivity = slider.value;
        }
    }
    public void OnChange()
    {
        // The first change comes from Start setting the slider, and a stored value is not written
        // back.
        if (FirstChange)
        {
            FirstChange = false;
            if (PlayerPrefs.HasKey("MouseSensitivity")) { return; }
        }
        Core.MouseSensitivity = slider.value;
        PlayerPrefs.SetFloat("MouseSensitivity", slider.value);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
