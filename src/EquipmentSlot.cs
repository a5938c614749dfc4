/*
 * A slot that keeps equipment of its own EquipmentType in a local container, with the first held
 * item answering requests. Equipping first hands every current item back to the source container,
 * then takes the new one. Both equipping and unequipping notify a Ship host of the layout change.
 * Saving writes a JSON file holding the type and the container's own save file name, and loading
 * reads that back.
 */
using MoonSharp.Interpreter;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[MoonSharpUserDataAttribute]
public class EquipmentSlot : Updateable, Requestable
{
    public EquipmentType Type;
    public Container localContainer = new Container();

    public Entity Host;

    public EquipmentSlot(EquipmentType t)
    {
        Type = t;
    }
    public string SaveToFile(string parentName, string DataPath)
    {
        string name = parentName;

        // Uses the first free parentName_slotN name for N below 20; if all are taken, the name
        // stays parentName.
        for (int i = 0; i < 20; i++)
        {
            if (!File.Exists(DataPath + parentName + "_slot" + i.ToString() + ".slot"))
            {
                name = parentName + "_slot" + i.ToString();
                break;
            }
        }

        // Building the representation saves the container files as a side effect, before the slot
        // JSON is written.
        SlotSerializedRepresentation temp = new SlotSerializedRepresentation(this, name, DataPath);

        File.WriteAllText(DataPath + name + ".slot", JsonUtility.ToJson(temp));
        return name + ".slot";
    }

    public void LoadFromFile(string filename, string DataPath = "def")
    {
        if(DataPath == "def")
        {
            DataPath = Core.DataPath;
        }

        SlotSerializedRepresentation temp = JsonUtility.FromJson<SlotSerializedRepresentation>(File.ReadAllText(DataPath + filename));

        localContainer.LoadFromFile(temp.LocalContainer, DataPath);
        Type = temp.Type;
    }

    //Equip item from c to local
    public void Equip(Container container, Item eq)
    {
        if (eq != null)
        {
            if (eq.itemType == ItemType.Equipment && (eq as Equipment).Type == Type)
            {
                // count is read once because each GiveItem removes Items[0], which shifts the next
                // item to the front.
                for (int count = localContainer.Items.Count, i = 0; i < count; i++)
                {
                    localContainer.GiveItem(container, localContainer.Items[0]);
                }
                container.GiveItem(localContainer, eq);
            }

        }
        // The host is notified even when the item was rejected or null.
        if(Host != null && Host is Ship)
        {
            (Host as Ship).OnLayoutChanged();
        }
    }

    //UnEquip item from local to c
    public void UnEquip(Container container)
    {
        if(localContainer.Items.Count > 0)
        {
            localContainer.GiveItem(container, localContainer.Items[0]);
        }
        if (Host != null && Host is Ship)
        {
            (Host as Ship).OnLayoutChanged();
        }
    }

    public virtual List<DataReturn> Request(DataRequest request)
    {
        // Only the first held item answers; an empty slot returns an empty list.
        if(localContainer.Items.Count > 0)
        {
            return localContainer.Items[0].Request(request);
        }
        else
        {
            return new List<DataReturn>();
        }
    }

    public virtual void RequestAttention(UpdateReason reason)
    {
        foreach(var a in localContainer.Items)
        {
            (a as Equipment).RequestAttention(reason);
        }
    }

    class SlotSerializedRepresentation
    {
        public EquipmentType Type;
        public string LocalContainer;

        public SlotSerializedRepresentation(EquipmentSlot sl, string parentName, string DataPath)
        {
            Type = sl.Type;
            LocalContainer = sl.localContainer.SaveToFile(parentName, DataPath);
        }
    }
}
