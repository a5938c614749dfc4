/*
 * Keeps Core.FOW in step with a slider and stores the value under the "FOW" PlayerPrefs key,
 * writing a default of 1 on the first run. OnChange copies each slider change to both.
 */
using UnityEngine;
using UnityEngine.UI;

public class FOWChanger : MonoBehaviour
{
    public Slider slider;

    private void Start()
    {
        if (PlayerPrefs.HasKey("FOW"))
        {
            slider.value = PlayerPrefs.GetFloat("FOW");
            Core.FOW = slider.value;
        }
        else
        {
            PlayerPrefs.SetFloat("FOW", 1);
            slider.value = 1;
            Core.FOW = slider.value;
        }        
    }

    public void OnChange()
    {
        Core.FOW = slider.value;
        PlayerPrefs.SetFloat("FOW", slider.value);
    }

    private void Update()
    {
        
    }
}
