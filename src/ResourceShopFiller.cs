/*
 * Stocks a resource shop from what its space base produces, through one scene instance that is
 * found on first use and then cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceShopFiller : MonoBehaviour
{
    private static ResourceShopFiller _Main;
    public static ResourceShopFiller Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<ResourceShopFiller>();
            }
            return _Main;
        }
    }


    /// <summary>
    /// The shop must sit under a SpaceBase. Each resource with production modules gets a random
    /// amount from 75 × modules up to, but not including, 105 × modules, so two modules give 150 to
    /// 209.
    /// </summary>
    public List<Item> FillShop(ResourceShopFunctionality shop, bool ifEquip = true)
    {

        SpaceBase Base = shop.GetComponentInParent<SpaceBase>();
        List<ItemTemplate> sellables = DatabaseCollection.Main.itemTemplates.GetAllResources();
        List<Item> returnItems = new List<Item>();

        foreach (ItemTemplate itm in sellables)
        {
            int modules = Base.GetModulesForProduction(itm.ID);

            if (modules > 0)
            {
                returnItems.Add(ItemFactory.GenerateItemFromID(itm.ID, Random.Range(modules * 75, modules * 105)));
            }

        }


        return returnItems;
    }


}
