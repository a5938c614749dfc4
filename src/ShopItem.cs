/*
 * Pairs an item for sale with its price in credits.
 */
using UnityEngine;

public class ShopItem 
{
    public Item ItemToSell;
    public int Price;
    public ShopItem(Item i, int p)
    {
        ItemToSell = i;
        Price = p;
        
    }
}
