/*
 * Builds one row of the repair list from a RepairItem: name, type, parameters, icon, price and an
 * equipped marker. Clicking the row selects it in its RepairView and shows it in the shop's detail
 * panel. RepairItemView is that detail panel, showing the name, icon, descriptions and repair cost
 * of one RepairItem.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class RepairItemRepresentation : MonoBehaviour
{
    public Text Name;
    public Text Type;
    public Text Parameters;
    public Text Price;
    public Image Icon;
    public RepairItem obj;
    public RepairView view;
    public int AssociatedIndex;
    public TextMeshProUGUI PriceT;
    public TextMeshProUGUI Params;
    public EventSystem sys;
    public TextMeshProUGUI IfEquiped;
    public void Initialize(RepairItem i)
    {
        obj = i;
        Name.text = obj.ItemToSell.Name;
        // Stackable items show their quantity after the name, for example "Fuel x20".
        if (i.ItemToSell.Stackable)
        {
            Name.text += " x" + i.ItemToSell.Quantity.ToString();
        }
        Type.text = obj.ItemToSell.GetItemTypeText();
        Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(obj.ItemToSell.Icon);
        Params.text = TextParser.Parse(i.ItemToSell.ShortParams());
        // Stackable items are priced per unit, and in that case PriceT is left unchanged; other
        // items show the total price in both texts.
        if (obj.ItemToSell.Stackable)
        {
            Price.text = obj.Price.ToString() + " credits per unit";
        }
        else
        {
            Price.text = obj.Price.ToString() + " credits";
            PriceT.text = obj.Price.ToString() + " credits";
        }
        // view must be assigned before Initialize runs, because its event system is read here;
        // RepairView.ShowList sets it first.
        sys = view.eventSystem;
        if (!i.Equiped)
        {
            // The equipped marker is only hidden, never shown here, so the prefab is expected to
            // start with it visible.
            IfEquiped.gameObject.SetActive(false);
        }
    }
    public void OnSelected()
    {
        // AssociatedIndex is the row's position in the view's CurrentList, set by ShowList.
        view.Select(AssociatedIndex);
        view.Shop.ViewItem();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
public class RepairItemView : MonoBehaviour
{
    public TextMeshProUGUI Label;
    public TextMeshProUGUI ShortDescr;
    public TextMeshProUGUI LongDescr;
    public UnityEngine.UI.Image Icon;
    public TextMeshProUGUI Cost;
    public void DisplayItem(RepairItem item)
    {
        // A null item leaves the panel showing whatever was displayed before.
        if (item != null)
        {
            Label.text = item.ItemToSell.Name;
            Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(item.ItemToSell.Icon);
            ShortDescr.text = item.ItemToSell.GetShortDescription();
            LongDescr.text = item.ItemToSell.Description;
            Cost.text = "Repair cost: \n " + item.Price.ToString() + " cr.";
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
