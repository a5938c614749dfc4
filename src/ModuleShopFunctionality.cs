/*
 * Runs a base module's shop. Stock sits in ItemContainer, and RefreshShop wraps it into priced
 * ShopItem entries in Items after every refresh, buy or sell. A price starts from the item's base
 * price, falls with equipment wear and scales with inflation. Resource prices also scale with how
 * many of the base's modules consume the item against how many produce it, and the price drops 5%
 * when the player sells. The buy and sell dialogs trade a non-stackable item at once, or open a
 * quantity selector whose callback trades and then reinitializes the shopping view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TMPro;
using TheraBytes.BetterUi;
using UnityEngine.UI;

public class ModuleShopFunctionality : SpaceBaseModuleFunctionality, Interactable {

    /// <summary>
    /// Holds the shop's stock; UpdateShop replaces its list, and GiveItem moves units between it
    /// and the customer's container.
    /// </summary>
    public Container ItemContainer = new Container();
    public string Intertext = "Shop";
    public string Tags = "";
    /// <summary>
    /// Priced snapshot of ItemContainer that goes stale until RefreshShop rebuilds it.
    /// </summary>
    public List<ShopItem> Items = new List<ShopItem>();
    void Start()
    {
       
    }
    public override void OnRefresh()
    {
        base.OnRefresh();
        // UpdateShop must run first so that prices are built from the freshly filled stock.
        UpdateShop();
        RefreshShop();
    }
    public virtual float FormPrice(Item i, bool sell)
    {
        float result = i.BasePrice;
        SpaceBase sp = GetComponentInParent<SpaceBase>();
        float multiplier = 1;
        if (i.itemType == ItemType.Resource)
        {
            // With 12 consuming and 2 producing modules the multiplier is e^1 ≈ 2.72, with the
            // counts reversed it is e^-1 ≈ 0.37, and with equal counts it is 1.
            multiplier = Mathf.Exp((sp.GetModulesForConsumption(i.ID) - sp.GetModulesForProduction(i.ID)) / 10f);
        }
        if (sell)
            multiplier *= 0.95f;
        if (i is Equipment)
            result -= 0.5f * result * (1 - (i as Equipment).Durability / (i as Equipment).MaxDurability);
        result *= Economics.Main.Inflation;
        result *= multiplier;
        return result;
    }
    public override void Initialize()
    {
        UpdateShop();
        RefreshShop();
    }
    public bool FindTagsIn(string s)
    {
        SpaceBaseModule m = GetComponentInParent<SpaceBaseModule>();
        // Tags is overwritten from the parent module's Params on every call.
        Tags = m.Params ;
        if (s == null || s == "")
            return false;
        // Both strings are '|'-separated lists, so Tags "ore|fuel" and s "gas|fuel" match on
        // "fuel".
        List<string> tags = new List<string>(Tags.Split('|'));
        foreach (string ss in s.Split('|'))
            if (tags.Contains(ss))
                 return true;
      
        return false;
    }
    public List<ShopItem> ProcessShopItems(List<Item> items, bool sell = false)
    {
        List<ShopItem> shopItems=new List<ShopItem>();
        foreach (Item it in items)
            shopItems.Add(new ShopItem(it, (int)FormPrice(it, sell)));
        return shopItems;
    }
    public List<RepairItem> ProcessRepairItems(Ship sh, bool sell = false)
    {
        List<RepairItem> repairItems = new List<RepairItem>();
        foreach (EquipmentSlot sl in sh.EquipmentSlots)
            if (sl.localContainer.Items.Count > 0)
            {
                Equipment eq = sl.localContainer.Items[0] as Equipment;
                // Repair costs half the worn fraction of the current price, so a price of 200 at a
                // durability ratio of 0.25 gives 200 × 0.75 / 2 = 75. The flag is true for slot
                // items and false for cargo.
                repairItems.Add(new RepairItem(eq, (int)((FormPrice(eq, false)) * (1 - eq.Durability / eq.MaxDurability) / 2), true));
            }
        foreach(Item a in sh.Cargo.Items)
            if(a is Equipment)
            {
                Equipment eq = a as Equipment;
                repairItems.Add(new RepairItem(eq, (int)((FormPrice(eq, false)) * (1 - eq.Durability / eq.MaxDurability) / 2), false));
            }
        return repairItems;
    }
    public virtual void UpdateShop()
    {
        // Overrides call this first and then add their own stock.
        ItemContainer.Items = new List<Item>();
      
    }
    public void SellItem(ShopItem i, Container c,Person seller,int quantity=1)
    {
        // Requests larger than the stack sell the whole stack, and the seller is paid Price for
        // each unit moved.
        if (i.ItemToSell.Quantity >= quantity)
        {
            c.GiveItem(ItemContainer, i.ItemToSell, quantity);
            seller.Money += i.Price * quantity;
        }
        else
        {
            c.GiveItem(ItemContainer, i.ItemToSell, i.ItemToSell.Quantity);
            seller.Money += i.Price * i.ItemToSell.Quantity;
        }
        RefreshShop();
    }
    public void RefreshShop()
    {
        Items = ProcessShopItems(ItemContainer.Items);
    }
    public void BuyItemDialog(ShopItem i, Container c,Person seller,ShoppingView shopToReinitialize)
    {
        if (!i.ItemToSell.Stackable)
        {
            BuyItem(i, c, seller);
            shopToReinitialize.Shop.Initialize(shopToReinitialize.Shop.Shop);
            return;
        }
        QuantitySelector.IntVoidFunc v = new QuantitySelector.IntVoidFunc((int num) =>
        {
            BuyItem(i, c, seller, num);
            shopToReinitialize.Shop.Initialize(shopToReinitialize.Shop.Shop);
        });

        QuantitySelector.Main.Initialize("Buy", v, i.ItemToSell, i.Price);
        
    }
    public void SellItemDialog(ShopItem i, Container c, Person seller, ShoppingView shopToReinitialize)
    {
        if (!i.ItemToSell.Stackable)
        {
            SellItem(i, c, seller);
            shopToReinitialize.Shop.Initialize(shopToReinitialize.Shop.Shop);
            return;
        }
        QuantitySelector.IntVoidFunc v = new QuantitySelector.IntVoidFunc((int num) =>
        {
            
            SellItem(i, c, seller, num);
            
            shopToReinitialize.Shop.Initialize(shopToReinitialize.Shop.Shop);
        });
        QuantitySelector.Main.Initialize("Sell", v, i.ItemToSell, i.Price);

    }
    public void RepairItem(RepairItem it, Person seller)
    {
        Equipment e = it.ItemToSell as Equipment;
        // When money is short the repair is partial: at price 80, money 20 and durability 40 of
        // 100, durability rises by 60 × 20 / 80 = 15 to 55, and money goes to 0.
        if(seller.Money>=it.Price)
        {
            seller.Money -= it.Price;
            e.Durability = e.MaxDurability;
            return;
        }
        e.Durability += (e.MaxDurability - e.Durability) * seller.Money / it.Price;
        seller.Money = 0;
        return;
    }
    public void BuyItem(ShopItem i, Container c,Person seller, int quantity = 1)
    {
        // Caps the request to between 0 and the units in stock.
        quantity = Mathf.Clamp(quantity, 0, i.ItemToSell.Quantity);
        if (seller.Money >= i.Price * quantity)
        {
            ItemContainer.GiveItem( c,i.ItemToSell, quantity);
            seller.Money -= i.Price *quantity;
            // The base earns 10% of the sale value as revenue.
            GetComponentInParent<SpaceBase>().Revenue += 0.1f * i.Price * quantity;
        }
        else
        {
            // Integer division gives the units the buyer can afford: 250 money at price 100 buys
            // 2, then the count is capped to stock.
            int maxItems = seller.Money / i.Price;
            maxItems = Mathf.Clamp(maxItems, 0, i.ItemToSell.Quantity);
            if(maxItems>0)
            {
                ItemContainer.GiveItem(c, i.ItemToSell, maxItems);
                seller.Money -= i.Price * maxItems;
                GetComponentInParent<SpaceBase>().Revenue += 0.1f * i.Price * maxItems;
            }
        }
        RefreshShop();
    }
    public virtual string GetAction()
    {
        return "(A) Equipment shop";
    }
    public virtual void Interact()
    {
        
    }
    public float GetDistance()
    {
        return 5;
    }
}
