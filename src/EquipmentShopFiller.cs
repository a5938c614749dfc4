/*
 * Stocks an equipment shop with random items. The number of slots is half the parent SpaceBase's
 * module count, rounded down. Candidates are the equipment templates whose conditions pass and
 * whose tags the shop matches. Each slot picks one of them uniformly and independently, so repeats
 * are possible.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentShopFiller : MonoBehaviour
{
    static EquipmentShopFiller _Main;
    public static EquipmentShopFiller Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<EquipmentShopFiller>();
            }
            return _Main;
        }
    }
    /// <summary>
    /// The shop must sit under a SpaceBase. With ifEquip false, no candidates are gathered and an
    /// empty list is returned.
    /// </summary>
    public List<Item> FillShop(EquipmentShopFunctionality shop , bool ifEquip = true)
    {
        List<Item> items = new List<Item>();
        // Integer division: 5 modules give 2 items, and 1 module gives none.
        int count = shop.GetComponentInParent<SpaceBase>().Modules.Count / 2;
        List<ItemTemplate> Options = new List<ItemTemplate>();

        var ItemTemplates = DatabaseCollection.Main.itemTemplates.GetAllEquipment();
        if (ifEquip)
        {
            foreach(EquipmentTemplate template in ItemTemplates)
            {
                if(template.CheckConditions() && shop.FindTagsIn(template.Tags))
                {
                    Options.Add(template);
                }
            }
        }
        if (Options.Count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                // Random.Range with ints excludes its upper bound, so the index stays within
                // 0..Count-1.
                items.Add(ItemFactory.GetItemFromTemplate(Options[Random.Range(0, Options.Count)]));
            }
        }
        return items;
    }
}
