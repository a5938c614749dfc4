/*
 * One row of the item list: it fills its texts and icon from an Item and lets the player drag that
 * item onto an equipment slot. ContainerView sets view and AssociatedIndex before Initialize,
 * which reads the event system from view. A drag runs OnBeginDrag, OnDrag and OnEndDrag in that
 * order; they share the DragRep icon, which is made in the first and destroyed in the last.
 * Hovering moves the shared ItemDescription tooltip beside the cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class ContainerViewItemRepresentation : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerMoveHandler
{
    public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Text Type;
    public UnityEngine.UI.Text Parameters;
    public UnityEngine.UI.Image Icon;

    public TMPro.TextMeshProUGUI Params;


    public Item obj;

    public ContainerView view;
    public int AssociatedIndex;

    public Vector3 orPos;

    public EventSystem sys;

    public GameObject DragPref;
    public UnityEngine.UI.Image DragRep;
    public void Initialize(Item item)
    {
        obj = item;
        Name.text = obj.Name;

        if (item.Stackable)
        {
            // Stackable items show their count after the name, e.g. " x5".
            Name.text += " x" + item.Quantity.ToString();
        }

        Type.text = obj.GetItemTypeText();
        Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(obj.Icon);

        Params.text = TextParser.Parse(item.ShortParams());

        sys = view.eventSystem;

        
    }

    public void OnSelected()
    {
        view.Select(AssociatedIndex);
        InterfaceCore.Main.ButtonSelection();
        
    }
    
    public void OnMove()
    {
    }

    public void OnBeginDrag(PointerEventData data)
    {
        DragRep = Instantiate(DragPref).GetComponent<UnityEngine.UI.Image>();
        DragRep.sprite = Icon.sprite;
        // Parenting to an ancestor three levels up keeps the drag icon out of the list's own
        // hierarchy.
        DragRep.transform.SetParent(view.transform.parent.parent.parent, false);
        Debug.Log("OnBeginDrag called.");
        // Only Equipment starts slot selection in the equipment view; OnEndDrag ends it with
        // CancelEquip before the drop is checked.
        if (obj as Equipment!=null)
        {
            view.View.equipmentView.InitializeSlotSelection(obj as Equipment);
        }
        GetComponent<UnityEngine.UI.Image>().color = Color.black;
    }

    public void OnDrag(PointerEventData data)
    {
        Debug.Log("OnBeginDrag called.");
        DragRep.GetComponent<RectTransform>().position = data.position;
    }

    public void OnEndDrag(PointerEventData data)
    {
        Debug.Log("OnEndDrag called.");
        List<RaycastResult> results = new List<RaycastResult>();
        // Every UI object under the drop point is collected. The first slot whose Type equals the
        // equipment's Type receives the item from the chosen container, the window is rebuilt and
        // the search stops, so one drop equips at most once. A drop anywhere else changes nothing.
        sys.RaycastAll(data, results);

        if (obj as Equipment!=null)
        {
            view.View.equipmentView.CancelEquip();
        }
        foreach (RaycastResult result in results)
        {
            Debug.Log(result.gameObject.name);
            if (obj as Equipment!= null&&result.gameObject.GetComponent<EquipmentSlotRepresentation>()!=null)
            {
                Debug.Log("Found a slot");
                if ((obj as Equipment).Type==result.gameObject.GetComponent<EquipmentSlotRepresentation>().target.Type)
                {
                    
                    Debug.Log("Equiping");
                    result.gameObject.GetComponent<EquipmentSlotRepresentation>().target.Equip(view.ContainerChosen, obj);
                    view.View.Initialize();
                    break;
                }
            }
        }
        // Runs for every drop, equipped or not, and undoes the black tint from OnBeginDrag.
        GetComponent<UnityEngine.UI.Image>().color = view.idleColor;
        Destroy(DragRep.gameObject);
    }

    public void OnPointerEnter(PointerEventData data)
    {
        ItemDescription.Main.FillWithItem(obj, true);
    }

    public void OnPointerMove(PointerEventData data)
    {
        // Example: a 300 by 200 tooltip gives offset (150, 100). It moves by (151.5, 101) and then
        // down 45.45, ending 151.5 right of and 55.55 above the pointer in local units.
        Vector2 offset = ItemDescription.Main.GetComponent<RectTransform>().sizeDelta/2;
        ItemDescription.Main.GetComponent<RectTransform>().position = data.position;
        ItemDescription.Main.GetComponent<RectTransform>().localPosition += (Vector3)offset * 1.01f -Vector3.up * offset.y /2.2f;
    }

    public void OnPointerExit(PointerEventData data)
    {
        // Moving the tooltip far to the side hides it without disabling it.
        ItemDescription.Main.GetComponent<RectTransform>().localPosition = new Vector3(100000,100);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
