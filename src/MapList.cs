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

        List<string>MapList = Core.Main.GetAllMaps();

        List<Dropdown.OptionData> opts = new List<Dropdown.OptionData>();

        foreach (var map in MapList)
        {
            opts.Add(new Dropdown.OptionData(map));
        }

        GetComponent<Dropdown>().AddOptions(opts);

        // FIND CURRENT MAP
        int num = 0;

        // If the current map is not in the list, num ends up equal to the count, which is one past
        // the last option.
        foreach(var map in MapList)
        {
            if (Core.Main.MapName == map)
                break;

            num++;
        }

        GetComponent<Dropdown>().value = num;
    }
}
