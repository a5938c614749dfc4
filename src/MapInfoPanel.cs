/*
 * Edits the current map's info held on Core. Load copies the name, description and three script
 * fields into the input fields, and each Modify method writes one field back. The Modify methods
 * change Core.Main.CurrentMapInfo directly, so Load has to run again if CurrentMapInfo is
 * replaced. Main finds any MapInfoPanel in the scene on first access and caches it.
 */
using TMPro;
using UnityEngine;

public class MapInfoPanel : MonoBehaviour
{
    public TMP_InputField Name;    
    public TMP_InputField Description;
    public TMP_InputField OnInitialization;
    public TMP_InputField OnLoad;
    public TMP_InputField OnUnload;

    private static MapInfoPanel _Main;
    public static MapInfoPanel Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindAnyObjectByType<MapInfoPanel>();
            }
            return _Main;
        }
    }

    public void Load()
    {
        Name.text = Core.Main.CurrentMapInfo.Name;
        Description.text = Core.Main.CurrentMapInfo.Description;
        // The field named OnInitialization is paired with CurrentMapInfo.OnInitialize.
        OnInitialization.text = Core.Main.CurrentMapInfo.OnInitialize;
        OnLoad.text = Core.Main.CurrentMapInfo.OnLoad;
        OnUnload.text = Core.Main.CurrentMapInfo.OnUnload;
    }

    public void ModifyName()
    {
        Core.Main.CurrentMapInfo.Name = Name.text;
    }

    public void ModifyDescription()
    {
        Core.Main.CurrentMapInfo.Description = Description.text;
    }

    public void ModifyOnInit()
    {
        Core.Main.CurrentMapInfo.OnInitialize = OnInitialization.text;
    }

    public void ModifyOnLoad()
    {
        Core.Main.CurrentMapInfo.OnLoad = OnLoad.text;
    }

    public void ModifyOnUnload()
    {
        Core.Main.CurrentMapInfo.OnUnload = OnUnload.text;
    }

}
