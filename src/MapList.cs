using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapList : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        UpdateList();
    }    

    public void UpdateList()
    {
        GetComponent<Dropdown>().ClearOptions();

        List<string> maps = Core.Main.GetAllMaps();

        List<Dropdown.OptionData> opts = new List<Dropdown.OptionData>();

        foreach (var map in maps)
        {
            opts.Add(new Dropdown.OptionData(map));
        }

        GetComponent<Dropdown>().AddOptions(opts);

        // FIND CURRENT MAP
        int currentIndex = 0;

        // If the current map is not in the list, currentIndex ends up equal to the count, which is one
        // past the last option.
        foreach(var map in maps)
        {
            if (Core.Main.MapName == map)
                break;

            currentIndex++;
        }

        GetComponent<Dropdown>().value = currentIndex;
    }
}
