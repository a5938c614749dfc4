/*
 * Takes the selected dropdown option as the map name, shows it in the input field and sets it on
 * Core, then starts Core's LoadAll coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMapFromList : MonoBehaviour
{
    public Dropdown Selector;
    public InputField MapName;

    public void LoadMap()
    {
        MapName.text = Selector.options[Selector.value].text;
        Core.Main.MapName = Selector.options[Selector.value].text;
        StartCoroutine(Core.Main.LoadAll(false, ""));
    }
}
