/*
 * Holds the list of adventures and moves it to and from data files. SaveDB has each adventure
 * write its own file and returns the paths with the data root cut out. LoadDB takes such a list,
 * puts the root back in front and rebuilds the list, so the output of one is the input of the
 * other.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureBase : MonoBehaviour
{
    public List<Adventure> Adventures = new List<Adventure>();

    public List<object> GetObjectList()
    {
        List<object> objects = new List<object>();
        objects.AddRange(Adventures);
        return objects;
    }

    public List<string> SaveDB()
    {
        List<string> result = new List<string>();

        foreach (Adventure adventure in Adventures)
        {
            // string.Replace removes every occurrence of Core.DataPath in the path, not only a
            // leading one.
            string filename = adventure.SaveToFile().Replace(Core.DataPath, "");
            result.Add(filename);
        }

        return result;
    }

    public Adventure GetAdventureFromID(string ID)
    {
        // Linear search that returns the first adventure with that ID, or null when none matches.
        foreach (Adventure adv in Adventures)
        {
            if (adv.ID == ID)
            {
                return adv;
            }
        }

        return null;
    }

    public void LoadDB(List<string> filenames)
    {
        // Clearing first makes a load replace the list rather than add to it.
        Adventures.Clear();

        foreach (string filename in filenames)
        {
            string name = Core.DataPath + filename;
            
            Adventure adventure = new Adventure();
            adventure.LoadFromFile(name);

            Adventures.Add(adventure);
        }
    }
}
