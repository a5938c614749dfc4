/*
 * Stocks a hull shop with random hulls for sale. The slot count is the parent SpaceBase's module
 * count divided by three, rounded down; for example, 7 modules give 2. Only HullTemplate entries
 * whose conditions pass and whose tags the shop matches become candidates. Each slot draws one of
 * them uniformly, with repeats possible, and wraps it through HullToSell.GenerateFromTemplate.
 */
using System.Collections.Generic;
using UnityEngine;

public class HullShopFiller : MonoBehaviour
{
    static HullShopFiller _Main;
    public static HullShopFiller Main
    {
        get
        {
            if(_Main == null)
            {
                _Main = FindObjectOfType<HullShopFiller>();
            }
            return _Main;
        }
    }

    public List<HullToSell> FillShop(HullShopFunctionality shop , bool ifEquip = true)
    {
        List<HullToSell> list = new List<HullToSell>();
        var HullTemplates = DatabaseCollection.Main.hullTemplates.GetAll();
        int count = shop.GetComponentInParent<SpaceBase>().Modules.Count/3;
        List<HullTemplate> Options = new List<HullTemplate>();
        // Entries that are not HullTemplate are skipped silently.
        foreach (object Hull in HullTemplates)
        {
            if(Hull is HullTemplate)
            {
                if ( ((HullTemplate)Hull).CheckConditions() && shop.FindTagsIn(((HullTemplate)Hull).Tags))
                {
                    Options.Add(((HullTemplate)Hull));
                }
            }
        }
        // Without candidates, the result is empty whatever the module count.
        if (Options.Count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                list.Add(HullToSell.GenerateFromTemplate(Options[Random.Range(0, Options.Count)]));
            }
        }
        return list;
    }
}
