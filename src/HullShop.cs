/*
 * Menu for replacing the player's ship hull: it lists hulls from a HullShopFunctionality, shows
 * the chosen hull beside the current one, and forwards buy and repair to the shop. Initialize
 * fills the list and records the ship to replace, and it does so only while the player is aboard a
 * ship. Buy and Repair call Initialize again to refresh after the change. Stick input goes to the
 * list, and UpdateInfo runs when a row is selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class HullShop : JoystickControlledMenu
{
    public HullShopFunctionality Shop;
    public HullList List;
    public Ship ShipToReplace;

    public UnityEngine.UI.Text Name;
    public TMPro.TextMeshProUGUI Params;
    public UnityEngine.UI.Image icon;

    public UnityEngine.UI.Text OldName;
    public TMPro.TextMeshProUGUI OldDescr;

    public void Initialize(HullShopFunctionality shop)
    {
        if (PlayerController.Main.CheckIfShipped()){
            Shop = shop;
            List.Shop = this;
            List.ShowList(Shop.Hulls);
            ShipToReplace = PlayerController.Main.person.Container.HostEntity as Ship;
            UpdateInfo();
        }
    }

    public void UpdateInfo()
    {
        if (List.CurrentList.Count>0)
        {
            if (List.ChosenIndex>-1)
            {
                icon.sprite = DatabaseCollection.Main.graphics.GetSprite(List.CurrentList[List.ChosenIndex].Image);
                // Widens the icon by the sprite's aspect ratio, so a 256 by 128 texture gives x
                // scale 2 with height 1.
                icon.transform.localScale = new Vector3(icon.sprite.texture.width/ (float)icon.sprite.texture.height, 1);
                Name.text = List.CurrentList[List.ChosenIndex].Name;
                Params.text = List.CurrentList[List.ChosenIndex].GenerateDescription();

                OldName.text = (PlayerController.Main.person.Container.HostEntity as Ship).HullBase.Name;
                OldDescr.text = (PlayerController.Main.person.Container.HostEntity as Ship).HullBase.GenerateDescription(true);
            }
            else{
                // Without a choice, only the icon is cleared; the texts keep their previous
                // values.
                icon.sprite = null;
            }
        }
        else
        {
            icon.sprite = null;
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    public override void SendInput(Vector2 input)
    {
        base.SendInput(input);
        List.GetInput(input);
    }


    public override void OnClose()
    {
        base.OnClose();
        // Closing parks the window far above the screen; OnOpen brings it back to the centre.
        transform.position = Vector3.up * 10000;
    }

    public void OnSelected()
    {
        UpdateInfo();
    }

    public void Repair()
    {
        Shop.GetComponentInParent<SpaceBase>().Repair(ShipToReplace);
        Initialize(Shop);
    }

    public void Buy()
    {
        // Buys nothing while the list is empty or nothing is chosen.
        if (List.ChosenIndex < 0 || List.ChosenIndex >= List.CurrentList.Count) return;
        Shop.Buy(List.CurrentList[List.ChosenIndex], ShipToReplace);
        Initialize(Shop);
    }

    public override void SendButtonSouth()
    {
        Close();
        base.SendButtonSouth();
    }
    public override void SendButtonEast()
    {
        // East buys the chosen hull, while South closes the menu.
        Buy();
        base.SendButtonEast();
    }
 
    public override void SendButtonWest()
    {
        base.SendButtonWest();
    }
}
