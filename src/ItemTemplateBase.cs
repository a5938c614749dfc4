/*
 * Holds all item templates and, while loading, picks each file's concrete template class from its
 * file name. Lookups by ID or by ToString link return the first match. The equipment and resource
 * filters return new lists that hold the same template objects. SaveDB and LoadDB exchange
 * relative paths with DatabaseCollection's item index file.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemTemplateBase : MonoBehaviour
{
    public List<ItemTemplate> templates = new List<ItemTemplate>();

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Returns a new list, so callers can add or remove entries without changing templates.
    /// </summary>
    public List<object> GetFullList()
    {
        List<object> List = new List<object>();
        List.AddRange(templates);
        return List;
    }

    /// <summary>
    /// The is test also accepts subclasses, so the engines, weapons and other equipment types built
    /// in LoadDB are all included.
    /// </summary>
    public List<EquipmentTemplate> GetAllEquipment()
    {
        List<EquipmentTemplate> List = new List<EquipmentTemplate>();
        foreach (var item in templates)
        {
            if (item is EquipmentTemplate)
            {
                List.Add(item as EquipmentTemplate);
            }
        }
        return List;
    }

    public List<ItemTemplate> GetAllResources()
    {
        List<ItemTemplate> List = new List<ItemTemplate>();
        foreach (var item in templates)
        {
            if (item.ItemType == ItemType.Resource)
            {
                List.Add(item);
            }
        }
        return List;
    }

    public void LoadDB(List<string> filenames)
    {
        templates.Clear();
        foreach (var filename in filenames)
        {
            var path = Core.DataPath + filename;
            // Only the part after the last '/' is examined, split on '_'. Fewer than three parts
            // gives a plain ItemTemplate; a second part of "E" makes it equipment, and the third
            // part picks the subclass. For example, "laser_E_W_1" splits into laser, E, W and 1
            // and becomes a WeaponTemplate, while "ore_R_x" stays a plain ItemTemplate.
            var pathParts = path.Split('/');
            var nameParts = pathParts[pathParts.Length - 1].Split('_');
            ItemTemplate template;
            if (nameParts.Length < 3)
            {
                template = new ItemTemplate(path);
            }
            else if (nameParts[1] == "E")
            {
                if (nameParts[2] == "E")
                {
                    template = new EngineTemplate(path);
                }
                else if (nameParts[2] == "W")
                {
                    template = new WeaponTemplate(path);
                }
                else if (nameParts[2] == "D")
                {
                    template = new ServiceDroidTemplate(path);
                }
                else if (nameParts[2] == "G")
                {
                    template = new FieldGeneratorTemplate(path);
                }
                else if (nameParts[2] == "A")
                {
                    template = new AccessoryTemplate(path);
                }
                else if (nameParts[2] == "R")
                {
                    template = new RadarTemplate(path);
                }
                else
                {
                    // An unrecognised third part still yields equipment, of the base
                    // EquipmentTemplate class.
                    template = new EquipmentTemplate(path);
                }
            }
            else
            {
                template = new ItemTemplate(path);
            }
            templates.Add(template);
        }
    }

    public ItemTemplate GetItemFromID(string id)
    {
        foreach (var template in templates)
        {
            if (template.ID == id)
                return template;
        }
        return null;
    }
    public ItemTemplate GetItemFromLink(string link)
    {
        foreach (var template in templates)
        {
            if (template.ToString() == link)
                return template;
        }
        return null;
    }

    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (ItemTemplate template in templates)
        {
            // Save all items
            string MyPath = template.SaveToFile().Replace(Core.DataPath, "");
            Lines.Add(MyPath);
        }
        return Lines;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
