/*
 * Market form of the shop. On refresh it empties its stock and refills it from ResourceShopFiller,
 * and interaction opens the resource shop interface. It adds a map marker on Start and removes it
 * on destroy.
 */
using UnityEngine;
using TMPro;
public class ResourceShopFunctionality : ModuleShopFunctionality,Interactable{

    public override void UpdateShop()
    {
        base.UpdateShop();
        foreach (Item i in ResourceShopFiller.Main.FillShop(this))
            ItemContainer.AddItem(i);

    }
    public void Start()
    {
        UIMap.Main.AddMarker(this.transform, UIMarker.UIMarkerType.Market);
    }
    public override string GetAction()
    {
        return "(A) Market";
    }
    public override void Interact()
    {
        InterfaceCore.Main.OpenResourceShop(this);
    }

    public void OnDestroy()
    {
        if (UIMap.Main != null)
            UIMap.Main.RemoveMarker(this.transform);
    }
}
