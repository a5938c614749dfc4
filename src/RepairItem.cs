/*
 * Pairs an item offered for repair with its price and whether it is currently equipped.
 */
using UnityEngine;


public class RepairItem 
{
    public Item ItemToSell;
    public int Price;
    public bool Equiped;
    public RepairItem(Item i, int p, bool eq = false)
    {
        ItemToSell = i;
        Price = p;
        Equiped = eq;
    }
}
