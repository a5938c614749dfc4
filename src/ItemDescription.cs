/*
 * Fills the item detail panel with an item's icon, name and descriptions. For equipment, it can
 * also show the items of the same type that are already fitted on the player's ship in a set of
 * comparison widgets. The panel is found lazily through Main. Widgets left without an item are
 * hidden, so none of them keep stale content.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ItemDescription : MonoBehaviour
{
    static ItemDescription _Main;
    public static ItemDescription Main { get {
            if (_Main == null)
            {
                _Main = GameObject.FindAnyObjectByType<ItemDescription>();
            }
            return _Main; } }
    public TextMeshProUGUI Label;
    public TextMeshProUGUI ShortDescr;
    public TextMeshProUGUI LongDescr;
    public UnityEngine.UI.Image Icon;
    public List<ItemDescriptionComparison> comparisons;
       
   
    void Start()
    {
        
    }
    public void FillWithItem(Item it, bool Compare = true)
    {
        Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(it.Icon);
        Label.text = it.Name;
        LongDescr.text = it.Description;
        ShortDescr.text = it.GetShortDescription();
        if (Compare && it is Equipment)
        {
            List<Item> fittedItems = new List<Item>();
            // Comparison requires the player's person to be inside a container whose host entity
            // is a Ship.
            Ship ship = PlayerController.Main.person.Container.HostEntity as Ship;
            foreach (EquipmentSlot slot in ship.EquipmentSlots)
            {
                // Only the first item of each slot is considered, and only slots holding equipment
                // of the same Type as the shown item.
                if (slot.localContainer.Items.Count > 0 && (slot.localContainer.Items[0] as Equipment).Type == (it as Equipment).Type)
                {
                    fittedItems.Add(slot.localContainer.Items[0]);
                }
            }
            // k is the next fitted item to show. With two matching slots and three widgets, the
            // first two widgets are filled and the third is hidden. Fitted items beyond the number
            // of widgets are not shown.
            int k = 0;
            foreach (ItemDescriptionComparison comp in comparisons)
            {
                
                {
                    
                    if (k < fittedItems.Count)
                    {
                        comp.gameObject.SetActive(true);
                        comp.FillWithItem(fittedItems[k]);
                        k++;
                    }
                    else
                    {
                        comp.gameObject.SetActive(false);   
                    }
                    
                }
            }
        }
        else
        {
            foreach (ItemDescriptionComparison comp in comparisons)
            {
                comp.gameObject.SetActive(false);
            }
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
