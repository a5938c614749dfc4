/*
 * Stores person templates and serves lookups by exact ToString text, uniformly at random, or at
 * random among those passing a tag check. Saving and loading use the same relative-path scheme as
 * the other template stores, and LoadDB clears the list first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeopleTemplateBase : MonoBehaviour
{
    public List<PersonTemplate> Templates;

    public List<object> GetAll() { List<object> temp = new List<object>(); temp.AddRange(Templates); return temp; }
    public PersonTemplate GetPersonFromLink(string link)
    {
        foreach (PersonTemplate item in Templates)
        {
            if (item.ToString() == link)
            {
                return item;
            }
        }
        // A miss is logged before null is returned to the caller.
        Debug.Log("Did not found person from link " + link);
        return null;
    }
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so every index from 0 to Count-1 can be
    /// picked; on an empty list the index access throws.
    /// </summary>
    public PersonTemplate GetRandom() { return Templates[UnityEngine.Random.Range(0, Templates.Count)]; }
    public PersonTemplate GetRandomWithTag(string Tag)
    {
        List<PersonTemplate> tagged = new List<PersonTemplate>();
        foreach (PersonTemplate item in Templates)
        {
            if (item.CheckTag(Tag))
            {
                tagged.Add(item);
            }
        }
        // Unlike GetRandom, finding no tagged match gives null instead of an index error.
        if (tagged.Count == 0)
            return null;
        return tagged[UnityEngine.Random.Range(0, tagged.Count)];
    }
    public List<string> SaveDB()
    {
        List<string> temp = new List<string>();
        foreach (PersonTemplate item in Templates)
        {
            string s = item.SaveToFile().Replace(Core.DataPath, "");
            temp.Add(s);
        }
        return temp;
    }
    public void LoadDB(List<string> filenames)
    {
        Templates.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            PersonTemplate temp = new PersonTemplate();
            temp.LoadFromFile(filename);
            Templates.Add(temp);
        }
    }

}
