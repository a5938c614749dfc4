/*
 * Inventory tab for the player's ship that pairs the cargo list (ItemList) with the slot rows
 * (equipmentView) and routes gamepad input between them. ChosenList says which side gets stick
 * input. OnChooseEquip marks the second step of equipping: after Equip takes an Equipment from the
 * list, the stick moves among matching slots until ConfirmEquip or Cancel. East equips, confirms
 * or unequips depending on those flags. South cancels or closes the menu, and West opens the drop
 * dialog for the highlighted item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class InventoryEquipmentWindow :TabMenuWindow
{
    public Ship ShipToInspect;
    public ContainerView ItemList;
    public InventoryEquipmentView equipmentView;

    public bool Active = false;

    public InventoryInfo Info;

    public Image HullImage;

    public Equipment EqToChooseSlotFor=null;

    public bool ChosenList=false;

    public bool OnChooseEquip=false;

    /// <summary>
    /// Item index saved when focus leaves the list, so OnInitialize can return to it.
    /// </summary>
    public int LastIndexItem;

    private void Start()
    {
        EqToChooseSlotFor = null;
    }

    /// <summary>
    /// In choose mode, a click on the list sends focus back to the matching slots instead of
    /// choosing a new item.
    /// </summary>
    public void ClickedOnItemList()
    {
        if (ItemList.CurrentList.Count > 0)
        {
            if (!OnChooseEquip)
            {
                equipmentView.Reset();
                ChosenList = true;
            }
            else
            {
                
                equipmentView.InitializeSlotSelection(EqToChooseSlotFor);
                LastIndexItem = ItemList.ChosenIndex;
                ItemList.Select(-1);
                ChosenList = false;
            }
        }
        else
        {
            equipmentView.Select(0, false);
        }
    }

    public void ClickedOnEquipment()
    {
        if(ItemList.CurrentList.Count > 0)
        {
            LastIndexItem = ItemList.ChosenIndex;
            ItemList.Select(-1);
        }
        ChosenList = false;
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
        OnChooseEquip = false;
        // Nothing is set up unless the player is aboard; the hosting entity is read as the Ship.
        if (PlayerController.Main.CheckIfShipped())
        {
            ShipToInspect = PlayerController.Main.person.Container.HostEntity as Ship;
            ItemList.ContainerChosen= ShipToInspect.Cargo;
            ItemList.InitializeList();
            equipmentView.targetShip = ShipToInspect;
            equipmentView.Initialize();
            HullImage.sprite = DatabaseCollection.Main.graphics.GetSprite(ShipToInspect.HullBase.Image);
            // An empty cargo list puts focus on the first equip-row slot. With items listed and
            // any scheme other than Gamepad, no entry is selected here.
            if (ItemList.CurrentList.Count <= 0)
            {
                ChosenList = false;
                equipmentView.Select(0,false);
            }
            // On a gamepad with items listed, focus returns to the last item if that index is still
            // in range, else to the first item.
            else if (PlayerInput.all[0].currentControlScheme == "Gamepad")
            {
                ChosenList = true;
                if(LastIndexItem>=0&&LastIndexItem<ItemList.CurrentList.Count) ItemList.Select(LastIndexItem);
                else ItemList.Select(0);
            }
           

            Info.Fill(ShipToInspect);
        }

        

    }

    /// <summary>
    /// Starts choose mode only when the list has focus and its highlighted entry is Equipment.
    /// OnChooseEquip is set before InitializeSlotSelection, which cancels at once when no slot
    /// fits.
    /// </summary>
    public void Equip()
    {
        if (OnChooseEquip) { }
        else
        {
            if (ChosenList)
            {
                if (ItemList.CurrentList[ItemList.ChosenIndex] is Equipment)
                {
                    EqToChooseSlotFor = ItemList.CurrentList[ItemList.ChosenIndex] as Equipment;
                    OnChooseEquip = true;
                    equipmentView.InitializeSlotSelection(EqToChooseSlotFor);
                }
            }
        }
    }
    public void Cancel()
    {
        if (OnChooseEquip)
        {
            equipmentView.CancelEquip();
        }
        else
        {
            GetComponentInParent<JoystickControlledMenu>().Close();
        }
    }
    /// <summary>
    /// Stick input goes to whichever side has focus before the base class sees it.
    /// </summary>
    public override void SendInput(Vector2 input)
    {
        if (ChosenList)
        {
            ItemList.GetInput(input);
        }
        else
        {
            equipmentView.GetInput(input);
        }
        base.SendInput(input);
    }

    public void ConfirmEquip()
    {
        equipmentView.ConfirmEquip();
    }
    public void UnEquip()
    {
        equipmentView.UnEquip();
    }

    /// <summary>
    /// Time since the last accepted South or East press. OnUpdate stops adding once it reaches 0.2
    /// s, and both buttons act only above that value, so presses closer than 0.2 s apart are
    /// ignored.
    /// </summary>
    private float timeSincePress;

    public override void OnUpdate()
    {
        if (timeSincePress < 0.2f)
        {
            timeSincePress += Time.deltaTime;
        }
        base.OnUpdate();
    }

    public override void OnClose()
    {
        base.OnClose();
        EqToChooseSlotFor = null;
    }
    public override void SendButtonSouth()
    {
        base.SendButtonSouth();
        if (timeSincePress > 0.2f)
        {
            Cancel();
            timeSincePress = 0f;
        }

        
    }
    public override void SendButtonEast()
    {
        if (timeSincePress > 0.2f)
        {
            if (!OnChooseEquip)
            {
                if (!ChosenList)
                {
                    UnEquip();
                }
                else
                {
                    Equip();
                }
            }
            else
            {
                ConfirmEquip();
            }
            timeSincePress = 0f;
        }
    }
    public override void SendButtonNorth()
    {
        base.SendButtonNorth();
    }

    public void OpenDropDialog(Item item)
    {
        if (!item.Stackable)
        {
            ShipToInspect.Drop(item, 1);
            Initialize();
        }
        else
        {
            // Stackable items first ask for a quantity; the callback drops that many and calls
            // Initialize.
            QuantitySelector.IntVoidFunc delg = (num) =>
            {
                ShipToInspect.Drop(item, num);
                Initialize();
            };
            QuantitySelector.Main.Initialize("Drop", delg, item, 0f);
        }
    }

    public override void SendButtonWest()
    {
        // Drops only outside choose mode, and only when the highlighted index is within the list.
        if(!OnChooseEquip &&ItemList.CurrentList.Count>ItemList.ChosenIndex && ItemList.ChosenIndex > -1)
        {
            OpenDropDialog(ItemList.CurrentList[ItemList.ChosenIndex]);
        }
        base.SendButtonWest();
    }

}
