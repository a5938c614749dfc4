/*
 * Shows one equipment slot, the durability of the piece in it and its icon, and lets the player
 * drag that piece back to the item list to unequip it. Initialize reads the slot's local
 * container, whose first item is the equipped piece. view must be set first, since the event
 * system comes from view.View.ItemList. The drag and hover handlers act only while the slot holds
 * an item, and DragRep lives from OnBeginDrag to OnEndDrag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EquipmentSlotRepresentation : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerMoveHandler
{
    public int AssociatedIndex;
    public InventoryEquipmentView view;
    public EquipmentSlot target;
    public UnityEngine.UI.Text Type;
    public UnityEngine.UI.Text ItemName;
    public UnityEngine.UI.Image Icon;

    public bool up;

    public GameObject DragPref;
    public EventSystem sys;
    public UnityEngine.UI.Image DragRep;
    public void Initialize (EquipmentSlot slot)
    {
        target = slot;
        Type.text = TextParser.Parse(slot.Type);
        if (target.localContainer.Items.Count>0)
        {
            Equipment curr = target.localContainer.Items[0] as Equipment;
            // Durability is shown cut to whole numbers, e.g. 37.8 of 100 appears as 37/100.
            string dur = (int)curr.Durability + "/" + (int)curr.MaxDurability;

            string col = "white";
            // The checks run in order, so the stricter one wins: 30/100 is 0.3 and turns yellow,
            // while 3/100 is 0.03 and ends red.
            if ( curr.Durability / curr.MaxDurability < 0.4f)
            {
                col = "yellow";
            }
            if (curr.Durability / curr.MaxDurability < 0.05f)
            {
                col = "red";
            }
            ItemName.text ="<color="+col +">" + dur+"</color>";
            Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(target.localContainer.Items[0].Icon);



        }
        else
        {
            ItemName.text = "Empty";
            Icon.sprite = DatabaseCollection.Main.graphics.GetSprite("emptyslot.png");
        }


        sys = view.View.ItemList.eventSystem;
    }
    /// <summary>
    /// With InstantEquip set, the choice is confirmed at once, but only while the window is in
    /// equip-choosing mode.
    /// </summary>
    public void OnSelect(bool InstantEquip = false)
    {
        view.Select(AssociatedIndex, up);
        InterfaceCore.Main.ButtonSelection();
        if (InstantEquip)
        {
            if (view.View.OnChooseEquip)
            {
                view.ConfirmEquip();
            }
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
        if (target.localContainer.Items.Count > 0)
        {
            DragRep = Instantiate(DragPref).GetComponent<UnityEngine.UI.Image>();
            DragRep.sprite = Icon.sprite;
            DragRep.transform.SetParent(view.transform.parent.parent.parent, false);
            Debug.Log("OnBeginDrag called.");
            GetComponent<UnityEngine.UI.Image>().color = Color.black;
        }
    }

    public void OnDrag(PointerEventData data)
    {
        if (target.localContainer.Items.Count > 0)
        {
            Debug.Log("OnBeginDrag called.");
            DragRep.GetComponent<RectTransform>().position = data.position;
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (target.localContainer.Items.Count > 0)
        {
            Debug.Log("OnEndDrag called.");
            List<RaycastResult> results = new List<RaycastResult>();
            sys.RaycastAll(data, results);
            foreach (RaycastResult result in results)
            {
                Debug.Log(result.gameObject.name);
                // The drop target is recognised by its object name. Each hit named ViewportItem
                // moves the piece into the item list's container and rebuilds the window.
                if (result.gameObject.name == "ViewportItem")
                {
                    target.UnEquip(view.View.ItemList.ContainerChosen);
                    view.View.Initialize();
                }
            }

            Destroy(DragRep.gameObject);
            // Resets to white, while item rows return to idleColor.
            GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        if (target.localContainer.Items.Count>0)
        {
            // Passes false here, while item rows pass true to the same description call.
            ItemDescription.Main.FillWithItem(target.localContainer.Items[0], false);
        }
    }

    public void OnPointerMove(PointerEventData data)
    {
        if (target.localContainer.Items.Count > 0)
        {
            Vector2 offset = ItemDescription.Main.GetComponent<RectTransform>().sizeDelta / 2;
            ItemDescription.Main.GetComponent<RectTransform>().position = data.position;
            ItemDescription.Main.GetComponent<RectTransform>().localPosition += (Vector3)offset * 1.01f - Vector3.up * offset.y / 2.2f;
        }
    }

    public void OnPointerExit(PointerEventData data)
    {
        // Runs even for an empty slot; it only parks the tooltip off-screen.
        ItemDescription.Main.GetComponent<RectTransform>().localPosition = new Vector3(100000, 100);
    }



}
