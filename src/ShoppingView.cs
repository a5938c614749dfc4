/*
 * Shows one side of a shop, buy or sell as chosen by IsBuy, as a vertical list of
 * ShopItemRepresentation rows. ShowList rebuilds the rows from a list, sizes the content to fit
 * them and keeps the selection valid. Select moves the grey highlight, tells the shop which side
 * is active and deselects the other side's view through Select(-1). With a gamepad it also scrolls
 * the content. GetInput turns stick input into one-row steps with a repeat delay, and a sideways
 * push hands control to Shop.ChooseAnotherOne. A ChosenIndex of -1 means this side has no
 * selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;


public class ShoppingView : MonoBehaviour
{

    public SpaceBase baseInteractedwith;
    public Container ContainerChosen; 
  
    public GameObject Representation;

    public List<ShopItemRepresentation> representations;
    /// <summary>
    /// Holds the selection that was active when Select(-1) last deselected this side.
    /// </summary>
    public int PrevIndex = 0;
    public int ChosenIndex;





    public enum ItemCategory { All, Equipment, Misc, Quest, Resources, Garbage };
    public ItemCategory Filter;
    public Vector3 ConstOffset;
    public float DownOffset;
    public bool IsBuy = true;
    public bool Sell = false;
    public BasicShop Shop;
    public List<ShopItem> CurrentList = new List<ShopItem>();

    public EventSystem eventSystem;
    
    /// <summary>
    /// Returns false only when cat names a specific type that the item does not have, so All and
    /// Garbage accept every item. A Resource item gives false for Equipment and true for Resources.
    /// </summary>
    public bool CheckCategory(Item it, ItemCategory cat)
    {
        if (it.itemType!=ItemType.Equipment)
        {
            if (cat == ItemCategory.Equipment)
            {
                return false;
            }
        }
        if (it.itemType != ItemType.Resource)
        {
            if (cat == ItemCategory.Resources)
            {
                return false;
            }
        }
        if (it.itemType != ItemType.Misc)
        {
            if (cat == ItemCategory.Misc)
            {
                return false;
            }
        }
        if (it.itemType != ItemType.Quest)
        {
            if (cat == ItemCategory.Quest)
            {
                return false;
            }
        }
        return true;
    }
    public void InitializeList()
    {
        InitializeList(ItemCategory.All);
    }
    public void InitializeList(ItemCategory category)
    {
        List<ShopItem> list = new List<ShopItem>();
        ShowList(list);
    }
    /// <summary>
    /// A stale ChosenIndex past the row count is first reset to -1, so the old highlight is never
    /// looked up out of range. Deselecting with i = -1 saves the old index in PrevIndex.
    /// </summary>
    public void Select(int i)
    {
        if (ChosenIndex >= representations.Count)
        {
            ChosenIndex = -1;
        }
        if (ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.white;
            if (i == -1)
            {
                PrevIndex = ChosenIndex;
            }
        }
        if (i > -1)
        {
            representations[i].GetComponent<Image>().color = Color.gray;
            Shop.IsBuyChosen = IsBuy;
            if (IsBuy)
            {
                Shop.ToSell.Select(-1);
            }
            else
            {
                Shop.ToBuy.Select(-1);
            }
        }
        ChosenIndex = i;
        // An empty CurrentList always ends with no selection, whatever i was.
        if (CurrentList.Count < 1)
        {
            ChosenIndex = -1;
        }
        if (ChosenIndex > -1)
        {
            // Scrolls the content to y = clamp((i - 3) × row height, 0, max(0, (rows - 8) × row
            // height)). With 50-unit rows and 20 rows, i = 10 gives 350 and i = 1 clamps to 0.
            if (PlayerController.Main.GetComponent<PlayerInput>().currentControlScheme == "Gamepad")
                GetComponent<RectTransform>().localPosition =
                new Vector2(0f, Mathf.Clamp((i-3) *
                Representation.GetComponent<RectTransform>().sizeDelta.y, 0,
                Mathf.Max(0f, ((representations.Count - 8) * Representation.GetComponent<RectTransform>().sizeDelta.y))));
        }
    }
    /// <summary>
    /// Seconds gathered toward the next vertical step in GetInput.
    /// </summary>
    public float temp = 0;
    public int tmpk = 0;
    /// <summary>
    /// Rebuilds all rows from list, which becomes CurrentList. The content height is set to count ×
    /// (row height + DownOffset): 10 items of height 40 with an offset of 5 give 450.
    /// </summary>
    public void ShowList(List<ShopItem> list)
    {
        int oldCount = representations.Count;
        for (int i = 0; i < oldCount; i++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }
        
        int row = 0;
        CurrentList = list;
        GetComponent<RectTransform>().sizeDelta = new Vector2(
            GetComponent<RectTransform>().sizeDelta.x, list.Count * (Representation.GetComponent<RectTransform>().rect.height+DownOffset));
        foreach (ShopItem shopItem in CurrentList)
        {
            GameObject rowObject = Instantiate(Representation);
            rowObject.transform.SetParent(this.transform, false);
            rowObject.GetComponent<RectTransform>().position = GetComponent<RectTransform>().position;
            RectTransform rtr = rowObject.GetComponent<RectTransform>();
            rtr.localPosition += (Vector3.down) * (Representation.GetComponent<RectTransform>().rect.height + DownOffset) * row + ConstOffset;
            ShopItemRepresentation representation = rowObject.GetComponent<ShopItemRepresentation>();
            // AssociatedIndex is the row's position in CurrentList, and rows pass it back through
            // Select.
            representation.AssociatedIndex = row;
            representation.view = this;
            representations.Add(representation);
            representation.Initialize(shopItem);
            row++;
            
        }
        // A selection that is still in range gets its highlight back on the new row.
        if (ChosenIndex < CurrentList.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            // An out-of-range selection resets to 0 (to -1 on an empty list), but -1 stays -1 so a
            // deselected side stays deselected.
            if (ChosenIndex > -1)
                ChosenIndex = CurrentList.Count > 0 ? 0 : -1;
        }
    }

    
    /// <summary>
    /// Does nothing while this side has no selection. temp grows only while it is at or below 0.15
    /// s and is reset after a vertical push, so the first push after a rest moves at once and
    /// holding the stick steps about every 0.15 s. A left push on the buy side, or a right push on
    /// the sell side, beyond 0.5 calls Shop.ChooseAnotherOne.
    /// </summary>
    public void GetInput(Vector2 vec)
    {
        
        if (ChosenIndex > -1)
        {
            if (temp > 0.15f)
            {
                if (vec.y > 0.02f)
                {
                    if (ChosenIndex > 0)
                    {
                        Select(ChosenIndex - 1);
                    }
                   temp = 0;
                }
                if (vec.y < -0.02f)
                {
                    // The bounds checks stop at the first and last rows, with no wrap-around, but
                    // the timer still resets.
                    if (ChosenIndex < CurrentList.Count-1)
                    {
                        Select(ChosenIndex + 1);
                    }
                    temp = 0;
                }
            }
            else
            {
                temp += Time.deltaTime;
            }
            if (vec.x < -0.5f)
            {
                if (IsBuy)
                {
                    if (Shop != null)
                    {
                        Shop.ChooseAnotherOne();
                    }
                }
            }
            if (vec.x > 0.5f)
            {
                if (!IsBuy)
                {
                    if (Shop != null)
                    {
                        Shop.ChooseAnotherOne();
                    }

                }
            }

        }
    }
   
}
