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
        FirstChange = false;
    }
    public void OnChange()
    {
        // A change fired while Start sets the slider does not write the stored value back.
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
