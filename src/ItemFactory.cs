/*
 * Creates item instances of the right subclass, either from templates or from JSON files. It also
 * looks templates up by ID in the item database. The subclass is chosen by the template's runtime
 * type, or for files by the equipment Type stored in the JSON.
 */
using System.IO;
using UnityEngine;

public static class ItemFactory
{
    public static Item GetItemFromTemplate(ItemTemplate template)
    {
        if (template == null)
        {
            return null;
        }

        // Each check tests the template's runtime type, so a subclass of one of these templates
        // maps to the first matching branch.
        if (template is EquipmentTemplate)
        {
            if (template is EngineTemplate)
            {
                return new Engine(template);
            }

            if (template is WeaponTemplate)
            {
                return new Weapon(template);
            }

            if (template is AccessoryTemplate)
            {
                return new Accessory(template);
            }

            if (template is RadarTemplate)
            {
                return new Radar(template);
            }

            if (template is ServiceDroidTemplate)
            {
                return new ServiceDroid(template);
            }

            if (template is FieldGeneratorTemplate)
            {
                return new FieldGenerator(template);
            }
        }

        // Non-equipment templates and equipment templates of any other type become a plain Item.
        return new Item(template);
    }

    /// <summary>
    /// "def" is a marker meaning Core.DataPath. The file name is appended with no separator, so it
    /// must begin with one.
    /// </summary>
    public static Item LoadFromFile(string filename, string DataPath = "def")
    {
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }
        filename = DataPath + filename;
        string txt = File.ReadAllText(filename);
        // A first parse as Item reads only itemType; equipment is parsed again as Equipment to
        // read its Type, then a third time as the concrete class.
        Item item = JsonUtility.FromJson<Item>(txt);

        if (item.itemType == ItemType.Equipment)
        {
            switch (JsonUtility.FromJson<Equipment>(txt).Type)
            {
                case EquipmentType.Accessories:
                    return JsonUtility.FromJson<Accessory>(txt);
                case EquipmentType.Engine:
                    Engine engine = JsonUtility.FromJson<Engine>(txt);
                    // A freshly loaded engine always starts with its dash available.
                    engine.dashAvailable = true;
                    return engine;
                case EquipmentType.Radar:
                    return JsonUtility.FromJson<Radar>(txt);
                case EquipmentType.ServiceDroid:
                    return JsonUtility.FromJson<ServiceDroid>(txt);
                case EquipmentType.ShieldGenerator:
                    return JsonUtility.FromJson<FieldGenerator>(txt);
                case EquipmentType.Weapon:
                    return JsonUtility.FromJson<Weapon>(txt);
            }
        }

        // Also reached by equipment whose Type has no case, which is then returned as a plain
        // Item.
        return item;
    }

    /// <summary>
    /// Linear search of the item database; the first template with a matching ID wins. Returns null
    /// when no template has that ID.
    /// </summary>
    public static Item GenerateItemFromID(string id, int quantity = 1)
    {
        foreach (ItemTemplate it in DatabaseCollection.Main.itemTemplates.templates)
        {
            if (it.ID == id)
            {
                Item i = ItemFactory.GetItemFromTemplate(it);
                i.Quantity = quantity;
                return i;
            }
        }

        return null;
    }
}
