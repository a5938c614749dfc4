/*
 * A joystick-driven repair menu at a space base. Initialize runs only while the player is aboard a
 * ship. It asks the shop module for that ship's repairable items, shows them in the ToSell list
 * and links the list back to this menu. Selecting a row shows its details in ItemView. Repair
 * charges through the shop and then re-initializes, so the list and the money text reflect the
 * result. Button East repairs, button South closes, and OpenShop switches to the regular workshop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem.UI;
using TMPro;


public class RepairShop : JoystickControlledMenu
{
    public Ship ship;

    public ModuleShopFunctionality Shop;
    public RepairView ToSell;

    public Text BaseName;
    public Text MoneyIndicator;
    float timeSinceInput;

    public Vector3 orPos;
    public int ChosenWindow;
    public RepairItemView ItemView;

    public bool IsBuyChosen = true;
    public BasicShop Workshop;

    public void OpenShop()
    {
        Close();
        Workshop.Initialize(Shop);
        Workshop.Open();
    }
    void Start()
    {
        // Stores the starting position when the menu starts.
        orPos = this.transform.position;
    }
    public override void OnOpen()
    {
        base.OnOpen();
        // The menu is shown by placing it at the origin of its parent and hidden by OnClose moving
        // it far away.
        GetComponent<RectTransform>().localPosition = Vector3.zero;
    }
    // Update is called once per frame
    protected void Update()
    {
        if (timeSinceInput < 0.15f)
        {
            timeSinceInput += Time.deltaTime;
        }
    }
    public override void SendInput(Vector2 input)
    {
        
        ToSell.GetInput(input);


    }
    public void ChooseAnotherOne()
    {
        if (ToSell.CurrentList.Count > 0)
        {
            ToSell.Select(-1);
        }
    }
    public void ViewItem()
    {
        if (ToSell.ChosenIndex > -1)
        {
            ItemView.DisplayItem(ToSell.CurrentList[ToSell.ChosenIndex]);
        }
    }
    public void Repair()
    {
        Debug.Log("Repair clicked");
        if (ToSell.ChosenIndex > -1)
        {
            // The repair is billed to the ship's first passenger.
            Shop.RepairItem(ToSell.CurrentList[ToSell.ChosenIndex], ship.Passengers.Passengers[0]);
            // Re-initializing rebuilds the list from the shop, so repaired items and the new money
            // total show at once.
            Initialize(Shop);
        }
    }
    public void Initialize (ModuleShopFunctionality shop)
    {
        // Without a ship there is nothing to repair, so the menu keeps its previous contents.
        if (PlayerController.Main.CheckIfShipped())
        {
            Shop = shop;
            ship = PlayerController.Main.person.Container.HostEntity as Ship;
            // IsBuy is set to false so the list is treated as repair entries rather than
            // purchases.
            ToSell.ShowList(shop.ProcessRepairItems(ship, true));
            ToSell.Shop = this;
            ToSell.IsBuy = false;
            BaseName.text = shop.GetComponentInParent<SpaceBase>().Name;
            timeSinceInput = 0;
            MoneyIndicator.text = PlayerController.Main.person.Money.ToString() + " credits";
            ViewItem();
        }
    }
    public override void OnClose()
    {
        base.OnClose();
        transform.position = Vector3.up * 10000;
    }
    public override void SendButtonWest()
    {
        timeSinceInput = 0;
        base.SendButtonWest();
       
    }
    public override void SendButtonNorth()
    {
        base.SendButtonNorth();
    }
    public override void SendButtonEast()
    {
        timeSinceInput = 0;
        // The repair runs before the base handler.
        Repair();
        base.SendButtonEast();
    }
    public override void SendButtonSouth()
    {
        // The base handler runs first, and then the menu closes.
        base.SendButtonSouth();
        Close();
    }
}
