/*
 * A scrolling list of repair entries with one highlighted selection. ShowList rebuilds all row
 * objects from a new list. Select moves the highlight, shows the item in the shop's detail panel
 * and, for gamepads, scrolls the content. GetInput turns stick movement into up and down steps,
 * with a short delay between steps. ChosenIndex is -1 when nothing is selected; otherwise it
 * indexes both CurrentList and representations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;


public class RepairView : MonoBehaviour
{
    public SpaceBase baseInteractedwith;
    public Container ContainerChosen;
    public GameObject Representation;
    public int PrevIndex;
    public List<RepairItemRepresentation> representations;
    public enum ItemCategory
    {
        All,
        Equipment,
        Misc,
        Quest,
        Resources,
        Garbage
    }
    public List<RepairItem> CurrentList = new List<RepairItem>(); 
    public ItemCategory Filter;

    public Vector3 ConstOffset;
    public float DownOffset;
    public bool Sell;
    public RepairShop Shop;
    public bool IsBuy = true;
    public EventSystem eventSystem;
    public float temp;
    public int tmpk;

    public int ChosenIndex;
    /// <summary>
    /// Rejects only mismatches for the Equipment, Resources, Misc and Quest categories. All and
    /// Garbage accept every item.
    /// </summary>
    public bool CheckCategory(Item it, ItemCategory cat)
    {
        if (it.itemType != ItemType.Equipment && cat == ItemCategory.Equipment)
        {
            return false;
        }
        if (it.itemType != ItemType.Resource && cat == ItemCategory.Resources)
        {
            return false;
        }
        if (it.itemType != ItemType.Misc && cat == ItemCategory.Misc)
        {
            return false;
        }
        if (it.itemType != ItemType.Quest && cat == ItemCategory.Quest)
        {
            return false;
        }
        return true;


    }
    public void InitializeList()
    {
        InitializeList(ItemCategory.All);
    }

    public void InitializeList(ItemCategory category)
    {
          
       



        // A new empty list is shown, so this clears every row whatever the category.
        List<RepairItem> reps = new List<RepairItem>();
     

        ShowList(reps);
    }
    public void Select(int i)
    {
        // A stale index left over from a shorter list is dropped before the old highlight is
        // cleared, which avoids indexing past the rows.
        if (ChosenIndex >= representations.Count)
        {
            ChosenIndex = -1;
        }
            if (ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.white;
            // PrevIndex remembers the last real selection only when the selection is being
            // cleared.
            if (i == -1)
            {
                PrevIndex = ChosenIndex;
            }
        }
        if (i > -1)
        {
            representations[i].GetComponent<Image>().color = Color.gray;
            Shop.ToSell.Select(-1);
            
        }
        ChosenIndex = i;
        // An empty list forces the selection to none, whatever was asked.
        if (CurrentList.Count < 1)
        {
            ChosenIndex = -1;
        }
        if (ChosenIndex > -1)
        {
            Shop.ViewItem();
            // With a gamepad, the content is offset so the selected row sits about three rows from
            // the top, clamped so eight rows stay filled. With a row height of 50 and 12 rows, row
            // 5 gives (5-3)*50 = 100, which lies within 0 to 200, and row 1 gives -100, which is
            // clamped to 0.
            if (PlayerController.Main.GetComponent<PlayerInput>().currentControlScheme == "Gamepad")
            {
                GetComponent<RectTransform>().localPosition = new Vector2(0, Mathf.Clamp(
                    (i - 3) * Representation.GetComponent<RectTransform>().sizeDelta.y, 0,
                    Mathf.Max(0, (representations.Count - 8) * Representation.GetComponent<RectTransform>().sizeDelta.y)));
            }
        }
        
        
    }


    public void ShowList(List<RepairItem> list)
    {
        int k = representations.Count;
        // Always removes index 0, k times, so every old row is destroyed no matter how the list
        // shifts.
        for (int j = 0; j < k; j++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }
        k = 0;
        int row = 0;
        CurrentList = list;
        // The content height is the row count times the row pitch, the row height plus DownOffset,
        // so the scroll range matches the rows.
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x,
            list.Count * (Representation.GetComponent<RectTransform>().rect.height + DownOffset)
            );
        foreach (RepairItem item in CurrentList)
        {
            
            {
                GameObject rowObject = Instantiate(Representation);
                rowObject.transform.SetParent(this.transform, false);
                rowObject.GetComponent<RectTransform>().position = GetComponent<RectTransform>().position;
                // Each row starts at the content's position and moves down by its index times the
                // pitch, plus ConstOffset. With height 40 and DownOffset 10, row 2 sits 100 units
                // down.
                rowObject.GetComponent<RectTransform>().localPosition += 
                    (Vector3.down * 
                    (Representation.GetComponent<RectTransform>().rect.height + DownOffset) * row + 
                    ConstOffset);
                RepairItemRepresentation rep = rowObject.GetComponent<RepairItemRepresentation>();
                rep.AssociatedIndex = row;
                // view is set before Initialize because the row reads view.eventSystem during
                // Initialize.
                rep.view = this;
                representations.Add(rep);
                rep.Initialize(item);
                row++;
            }         
            k++;
        }
        // Keeps the old selection if still in range; otherwise a prior selection falls back to the
        // first row, or to none when the list is empty.
        if (ChosenIndex < CurrentList.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            if (ChosenIndex > -1)
            {
                ChosenIndex = CurrentList.Count > 0 ? 0 : -1;
            }
        }
    }
    public void GetInput(Vector2 vec)
    {
        
        if (ChosenIndex > -1)
        {
         

            // Steps are limited to one per 0.15 seconds, measured only on frames that call
            // GetInput. Stick values within 0.02 of zero count as no input, and the timer resets
            // even when the selection is already at an end.
            if (temp > 0.15f )
            {
                if (vec.y > 0.02)
                {
                    if (ChosenIndex > 0)
                    {
                        Select(ChosenIndex - 1);
                    }
                    temp = 0;
                }
                if (vec.y < -0.02)
                {
                    if(ChosenIndex < CurrentList.Count - 1)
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
        }
    }


}
