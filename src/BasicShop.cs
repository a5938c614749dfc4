/*
 * Drives a joystick-operated trade screen with two ShoppingView panes: one lists the shop's stock
 * to buy, the other the ship's cargo to sell. Initialize must run first. It takes the player's
 * ship, fills both panes through the shop's ProcessShopItems, links them back to this menu and
 * shows the base name and money. Stick input goes to whichever pane IsBuyChosen picks, and
 * ChooseAnotherOne swaps panes. East trades one item through a dialog, and West trades ten
 * directly and then rebuilds both lists by calling Initialize again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class BasicShop : JoystickControlledMenu
{

    /// <summary>
    /// True while the buy pane has focus; SendInput, BuySell, BuySell10 and Initialize all branch
    /// on it.
    /// </summary>
    public bool IsBuyChosen = true;
    public Ship ship;

    public ModuleShopFunctionality Shop;
    public ShoppingView ToSell;
    public ShoppingView ToBuy;
    public Text BaseName;
    public Text MoneyIndicator;

    /// <summary>
    /// Counts up in Update until it passes 0.15 seconds; Initialize and the East and West presses
    /// reset it to zero.
    /// </summary>
    float timeSinceAction = 0;

    public Vector3 orPos;

    public int ChosenWindow = 0;

    public RepairShop repairShop;

    

    // Start is called before the first frame update
    void Start()
    {
        orPos = transform.position;
    }


    public override void OnOpen()
    {
        base.OnOpen();
        // Centres the panel, undoing the far-off position that OnClose sets.
        GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    // Update is called once per frame
    protected void Update()
    {
        if (timeSinceAction < 0.15f) timeSinceAction += Time.deltaTime;
    }

    public override void SendInput(Vector2 input)
    {

        if (IsBuyChosen)
        {
            ToBuy.GetInput(input);
        }
        else
        {
            ToSell.GetInput(input);
        }
    }
    public void ChooseAnotherOne()
    {
        if (IsBuyChosen)
        {
            // Focus only moves to a pane that has items, and the clamp keeps the remembered index
            // in range: PrevIndex 7 with three items selects index 2.
            if(ToSell.CurrentList.Count > 0)
            {
                IsBuyChosen = false;
                ToSell.Select(Mathf.Clamp(ToSell.PrevIndex, 0, ToSell.CurrentList.Count - 1));
                if (ToSell.CurrentList.Count > 0)
                {
                    ToBuy.Select(-1);
                }

            }

        }
        else
        {
            if (ToBuy.CurrentList.Count > 0)
            {
                IsBuyChosen = true;
                ToBuy.Select(Mathf.Clamp(ToBuy.PrevIndex, 0, ToBuy.CurrentList.Count - 1));
                if (ToSell.CurrentList.Count > 0)
                {
                    ToSell.Select(-1);
                }
            }
        }

    }

    public void BuySell()
    {
        if (IsBuyChosen)
        {
            // Needs a selected item and enough money on the first passenger; selling below has no
            // money check.
            if (ToBuy.ChosenIndex > -1 && ship.Passengers.Passengers[0].Money >= ToBuy.CurrentList[ToBuy.ChosenIndex].Price)
            {
                Shop.BuyItemDialog(ToBuy.CurrentList[ToBuy.ChosenIndex], ship.Cargo, ship.Passengers.Passengers[0], ToBuy);
            }
        }
        else
        {
            if (ToSell.ChosenIndex > -1)
            {
                Shop.SellItemDialog(ToSell.CurrentList[ToSell.ChosenIndex], ship.Cargo, ship.Passengers.Passengers[0], ToSell);
            }
        }
    }

    public void Initialize(ModuleShopFunctionality shop)
    {
        // Does nothing unless the player is shipped, in which case the ship is taken as the host
        // entity of the player's container.
        if (PlayerController.Main.CheckIfShipped())
        {
            Shop = shop;
            ship = (PlayerController.Main.person.Container.HostEntity as Ship);
            // ProcessShopItems gets true for the cargo list and false for the shop's own stock.
            ToSell.ShowList(shop.ProcessShopItems(ship.Cargo.Items, true));
            ToSell.Shop = this;
            ToSell.IsBuy = false;
            ToBuy.ShowList(shop.ProcessShopItems(shop.ItemContainer.Items, false));
            ToBuy.Shop = this;
            ToBuy.IsBuy = true;

            BaseName.text = shop.GetComponentInParent<SpaceBase>().Name;

            timeSinceAction = 0;
            // The shown money comes from the player's person, while BuySell checks the first
            // passenger's money.
            MoneyIndicator.text = (PlayerController.Main.person.Money.ToString() + " credits");
            // Clears the selection in whichever pane does not have focus after the lists are
            // rebuilt.
            if (IsBuyChosen)
            {
                if (ToSell.CurrentList.Count > 0)
                {
                    ToSell.Select(-1);
                }
            }
            else
            {
                ToBuy.Select(-1);

            }
        }
    }

    public void ChangeToRepairMode()
    {
        // Closes this menu before the repair shop is set up with the same shop and opened.
        Close();
        repairShop.Initialize(Shop);
        repairShop.Open();
    }


    public override void OnClose()
    {
        base.OnClose();
        // Hides the menu by moving it 10000 units up rather than deactivating it.
        transform.position = Vector3.up * 10000;
    }

    public void BuySell10()
    {
        if (IsBuyChosen)
        {
            if (ToBuy.ChosenIndex > -1)
            {
                    // Unlike BuySell, this calls BuyItem with a count of 10 without first
                    // comparing money to the price.
                    Shop.BuyItem(ToBuy.CurrentList[ToBuy.ChosenIndex], ship.Cargo, ship.Passengers.Passengers[0], 10);
            }
            // Rebuilds both lists and the money text after the trade, even when nothing was
            // selected.
            Initialize(Shop);
        }
        else
        {
            if (ToSell.ChosenIndex > -1)
            {
                    Shop.SellItem(ToSell.CurrentList[ToSell.ChosenIndex], ship.Cargo, ship.Passengers.Passengers[0], 10);
            }
            Initialize(Shop);
        }
        
    }

    public override void SendButtonWest()
    {
        timeSinceAction = 0;
        // West trades ten at once, East trades one through a dialog, and South closes the menu.
        BuySell10();
        base.SendButtonWest();
    }

    public override void SendButtonNorth()
    {
        base.SendButtonNorth();
    }

    public override void SendButtonEast()
    {
        timeSinceAction = 0;
        BuySell();
        base.SendButtonEast();
    }

    public override void SendButtonSouth()
    {
        base.SendButtonSouth();
        Close();
    }
}
