/*
 * Holds a list of items and moves them between containers, merging stackable items by ID. Saving
 * writes one file listing each item's own save file name, one per line, and loading reads that
 * list back through ItemFactory, so the name SaveToFile returns is what LoadFromFile expects.
 * Requests go to every held item and their answers are concatenated into one list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

[Serializable]
public class Container : Requestable
{
    public List<Item> Items = new List<Item>();
    public string SaveToFile(string ParentName, string DataPath = "def")
    {
        string name = ParentName;

        if(DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        // Takes the first unused name ParentName+"container"+i for i below 100; if all exist, the
        // loop ends on the index-99 name and that file is overwritten.
        for (int i = 0; i < 100; i++)
        {
            name = ParentName + "container" + i.ToString();
            if (!File.Exists(DataPath + name + ".itcontainer")){ break; }
        }

        Directory.CreateDirectory(DataPath + name);

        List<string> temp = new List<string>();

        if(Items.Count > 0)
        {
            foreach (Item item in Items)
            {
                temp.Add(item.SaveToFile(name + "/", DataPath));
            }
            File.WriteAllLines(DataPath + name + ".itcontainer", temp);
        }
        else
        {
            // An empty container still writes an empty list file, so loading it gives no items.
            File.Create(DataPath + name + ".itcontainer").Dispose();
        }

        return name + ".itcontainer";
    }

    public void LoadFromFile(string filename, string DataPath = "def")
    {
        if(DataPath == "def")
        {
            DataPath = Core.DataPath;
        }
        if (filename != null)
        {
            // Loading replaces the current items; a null filename leaves them untouched.
            Items.Clear();
            string[] wrapped = File.ReadAllLines(DataPath + filename);

            foreach (string it in wrapped)
            {
                Items.Add(ItemFactory.LoadFromFile(it, DataPath));
            }
        }
    }

    public virtual List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> retv = new List<DataReturn>();
        foreach(Item item in Items)
        {
            retv.AddRange(item.Request(request));
        }
        return retv;
    }
    public void AddItem(Item i)
    {
        if (i != null)
        {
            if (!i.Stackable) { Items.Add(i); }
            else
            {
                // A stackable item's quantity is added to held items with the same ID and the
                // incoming object is not kept; it is added itself only when there is no match.
                bool merged = false;
                foreach(Item item in Items)
                {
                    if(item.ID == i.ID)
                    {
                        item.Quantity += i.Quantity;
                        merged = true;
                    }
                }
                if (!merged) { Items.Add(i); }
            }
        }
    }

    public void GiveItem(Container container, Item i, int quantity)
    {
        if (i.Stackable)
        {
            // Splits the stack: with 10 held and 3 given, a new item of 3 goes to the target and 7
            // stay here; giving all or more moves the original object instead.
            if (quantity < i.Quantity)
            {
                Item temp = ItemFactory.GenerateItemFromID(i.ID, quantity);
                container.AddItem(temp);
                i.Quantity -= quantity;
            }
            else
            {
                GiveItem(container, i);
            }
        }
        else
        {
            GiveItem(container, i);
        }
    }

    public void GiveItem(Container container, Item i)
    {
        if (Items.Contains(i))
        {
            container.AddItem(i);
            Items.Remove(i);
        }
    }

    public void DestroyItem(Item i)
    {
        if (Items.Contains(i))
        {
            Items.Remove(i);
        }
    }
}
