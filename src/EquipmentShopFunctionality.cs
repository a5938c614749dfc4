/*
 * A workshop module: after the base shop update it adds equipment from EquipmentShopFiller to its
 * shop. Interacting opens the equipment shop, and a workshop map marker exists from Start until
 * the module is destroyed.
 */
using UnityEngine;

public class EquipmentShopFunctionality : ModuleShopFunctionality, Interactable
{
    public override void UpdateShop()
    {
        base.UpdateShop();

        var eqs = EquipmentShopFiller.Main.FillShop(this, true);

        foreach (var x in eqs)
        {
            ItemContainer.AddItem(x);
        }
    }


    public void Start()
    {
        UIMap.Main.AddMarker(transform, UIMarker.UIMarkerType.Workshop, 0);
    }

    public override string GetAction()
    {
        return "(A) Workshop";
    }

    public override void Interact()
    {
        InterfaceCore.Main.OpenEquipShop(this);
    }

    public void OnDestroy()
    {
        if (UIMap.Main != null)
        {
            UIMap.Main.RemoveMarker(transform);
        }
    }
}
