/*
 * Drives one row of a ShoppingView list. It shows the item's name, type, icon, short parameters
 * and price, lets the player drag the item to buy or sell it, and shows a hover tooltip.
 * Initialize reads its view's event system, so view must be assigned first, as ShowList does.
 * Dragging creates a floating icon; on release, a raycast under the pointer looks for the ship or
 * shop panel and opens the matching dialog of view.Shop.Shop. Hovering moves the shared
 * ItemDescription panel beside the pointer, and leaving moves it off screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class ShopItemRepresentation : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerMoveHandler
{
    public Text Name, Type, Parameters, Price;
    public Image Icon;
    public ShopItem obj;
    public ShoppingView view;
    public int AssociatedIndex;
    public TMPro.TextMeshProUGUI PriceT, Params;
    public EventSystem sys;
    public GameObject DragPref;
    public Image DragRep;
    public void Initialize(ShopItem item)
    {
        obj = item;
        Name.text = obj.ItemToSell.Name;
        // A stackable item shows its quantity, for example "Ore x12", and its price is labelled
        // per unit.
        if (item.ItemToSell.Stackable)
        {
            Name.text += " x" + item.ItemToSell.Quantity.ToString();
        }
        Type.text = obj.ItemToSell.GetItemTypeText();
        Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(obj.ItemToSell.Icon);
        Params.text = TextParser.Parse(item.ItemToSell.ShortParams());
        if (obj.ItemToSell.Stackable)
        {
            Price.text = obj.Price.ToString() + " credits per unit";
            PriceT.text = obj.Price.ToString() + " credits per unit";
        }
        else
        {
            Price.text = obj.Price.ToString() + " credits";
            PriceT.text = obj.Price.ToString() + " credits";
        }
        // OnEndDrag raycasts through this event system.
        sys = view.eventSystem;
    }
    public void OnSelected()
    {
        view.Select(AssociatedIndex);
    }
    private void Update()
    {
       
    }
    public void OnBeginDrag(PointerEventData data)
    {
        DragRep = Instantiate(DragPref).GetComponent<Image>();
        DragRep.sprite = Icon.sprite;
        // The drag icon is parented four levels above the view, so this depends on the view's
        // place in the hierarchy.
        DragRep.transform.SetParent(view.transform.parent.parent.parent.parent,false);
        Debug.Log("OnBeginDrag called.");
        GetComponent<Image>().color = Color.black;
    }
    public void OnDrag(PointerEventData data)
    {
        Debug.Log("OnBeginDrag called.");
        // The icon follows the pointer's screen position on each drag event.
        DragRep.GetComponent<RectTransform>().position = data.position;
    }
    public void OnEndDrag(PointerEventData data)
    {
        Debug.Log("OnEndDrag called.");
        List<RaycastResult> results = new List<RaycastResult>();
        sys.RaycastAll(data, results);
        foreach (RaycastResult res in results)
        {
            // The valid drop target depends on the side. The buy list (view is Shop.ToBuy) accepts
            // "ShipView", and the sell list accepts "ShopView". The first matching hit opens the
            // dialog for the ship's first passenger and stops the search.
            if (view.Shop.ToBuy == view)
            {
                if (res.gameObject.name == "ShipView")
                {
                    view.Shop.Shop.BuyItemDialog(obj, view.Shop.ship.Cargo, view.Shop.ship.Passengers.Passengers[0], view);
                    break;
                }
            }
            else
            {
                if (res.gameObject.name == "ShopView")
                {
                    view.Shop.Shop.SellItemDialog(obj, view.Shop.ship.Cargo, view.Shop.ship.Passengers.Passengers[0], view);
                    break;
                }
            }
        }
        // The row colour and the drag icon are restored or removed whether or not any drop
        // matched.
        GetComponent<Image>().color = Color.white;
        Destroy(DragRep.gameObject);
    }

    public void OnPointerEnter(PointerEventData data)
    {
        ItemDescription.Main.FillWithItem(obj.ItemToSell, true);
        ItemDescription.Main.LongDescr.text += "\n <color=yellow>" + Price.text + "</color>";
    }

    public void OnPointerMove(PointerEventData data)
    {
        Vector2 half = ItemDescription.Main.GetComponent<RectTransform>().sizeDelta / 2;
        ItemDescription.Main.GetComponent<RectTransform>().position = data.position;
        // Offsets the panel by 1.01 × half its size, less half.y / 2.2 upward. For a 200×100
        // panel, half is (100, 50), giving an offset of about (101, 27.8).
        ItemDescription.Main.GetComponent<RectTransform>().localPosition += ((Vector3)half * 1.01f - Vector3.up * half.y / 2.2f);
    }

    public void OnPointerExit(PointerEventData data)
    {
        // Moves the tooltip far outside the screen instead of disabling it.
        ItemDescription.Main.GetComponent<RectTransform>().localPosition = new Vector3(100000, 100f);
    }
  
}
