/*
 * Sells the ship's resource cargo at a station market. With ItemToSell "resources", Initialize
 * reads the SpaceBase stored as "station_found", sells at its first Market module and completes.
 * Any other value completes without selling.
 */
using System.Collections.Generic;
using UnityEngine;
using MoonSharp.Interpreter;

[MoonSharpUserData]
public class SellMode : ControllerMode
{
    private string ItemToSell;
    private Context context;
    public SellMode(string s, Context cont)
    {
        ItemToSell = s;
        context = cont;
    }

    public void Shop(SpaceBaseModule shop)
    {
        var res_shop = shop.GetComponent<ResourceShopFunctionality>();
        var ship = MainController.person.Container.HostEntity as Ship;
        if(ship.Cargo.Items.Count > 0)
        {
            // Resources are gathered first, so the cargo list is not being iterated while sales
            // may change it.
            List<Item> toSell = new List<Item>();
            foreach (var item in ship.Cargo.Items)
            {
                if(item.itemType == ItemType.Resource)
                {
                    toSell.Add(item);
                }
            }
            for (int i = 0; i < toSell.Count; i++)
            {
                // Each resource is sold at its full Quantity, at FormPrice(item, true) truncated
                // to an int.
                res_shop.SellItem(new ShopItem(toSell[i], (int)res_shop.FormPrice(toSell[i], true)), ship.Cargo, MainController.person, toSell[i].Quantity);
            }
        }
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        if (ItemToSell == "resources")
        {
            // A missing "station_found" reads as null and throws on Modules.
            var station = context.GetObject<SpaceBase>("station_found");
            foreach (var module in station.Modules)
            {
                if(module.Type == SpaceBaseModuleType.Market)
                {
                    Shop(module);
                    break;
                }
            }
        }
        End(GoalCompletionStatus.Completed);
    }
}
