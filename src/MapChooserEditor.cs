/*
 * Puts Core's map name into the input field at start. Choose copies the field back only when it is
 * not empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapChooserEditor : MonoBehaviour
{
    void Start()
    {
        GetComponent<InputField>().text = Core.Main.MapName;
    }

    public void Choose ()
    {
        if (GetComponent<InputField>().text != "")
        {
            Core.Main.MapName = GetComponent<InputField>().text;
        }
    }
}
