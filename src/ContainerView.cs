/*
 * Builds and drives a vertical list of rows for the items of one Container. InitializeList filters
 * the items by category and hands them to ShowList, which replaces every old row with a fresh copy
 * of Representation, stacks the copies downward and sizes this RectTransform to fit them. Each row
 * keeps its index and a back-reference to this list, so clicks and stick input both end in Select.
 * ChosenIndex is the shared state, and -1 means nothing is chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContainerView : MonoBehaviour
{
    public int ChosenIndex;
    public Container ContainerChosen;
    public GameObject Representation;
    public List<Item> CurrentList = new List<Item>();

    public InventoryEquipmentWindow View;

    public List<ContainerViewItemRepresentation> representations;
    public ItemCategory Filter;
    public Vector3 ConstOffset;
    public float DownOffset;
    public float temp;
    public int tmpk;
    public enum ItemCategory
    {
        All,
        Equipment,
        Misc,
        Quest,
        Resources,
        Garbage
    }

    public Color chosenColor;
    public Color idleColor;

    public UnityEngine.EventSystems.EventSystem eventSystem;

    /// <summary>
    /// Only Equipment, Resources, Misc and Quest compare the item's type; All and Garbage have no
    /// check here, so every item passes them.
    /// </summary>
    public bool CheckCategory(Item it, ItemCategory cat)
    {
        if (it.itemType != ItemType.Equipment&& cat == ItemCategory.Equipment) return false;
        if (it.itemType != ItemType.Resource && cat == ItemCategory.Resources) return false;
        if (it.itemType != ItemType.Misc && cat == ItemCategory.Misc) return false;
        if (it.itemType != ItemType.Quest && cat == ItemCategory.Quest) return false;
        return true;
    }
    public void InitializeList()
    {
        InitializeList(ItemCategory.All);
    }
    public void InitializeList(ItemCategory category)
    {
        List<Item> filtered = new List<Item>();
        foreach (Item item in ContainerChosen.Items)
        {
            if (CheckCategory(item, category))
            {
                filtered.Add(item);
            }
        }
        ShowList(filtered);
    }

    /// <summary>
    /// While the window is choosing an equipment slot, any request becomes -1, which clears the
    /// highlight without choosing anything.
    /// </summary>
    public void Select(int i)
    {
        if (View!=null)
        {
            if (View.OnChooseEquip)
            {
                i = -1;
            }
        }

        // The old index is read before ChosenIndex is overwritten, so the previously chosen row
        // goes back to idle.
        if (ChosenIndex>-1)
        {
            representations[ChosenIndex].GetComponent<UnityEngine.UI.Image>().color= idleColor;
        }
        if (i>-1)
        {
            representations[i].GetComponent<UnityEngine.UI.Image>().color = chosenColor;
            if (View!=null)
            {
                View.ClickedOnItemList();
            }
        }

        ChosenIndex = i;
        // Keeps the chosen row about three rows below the top and stops once the last eight rows
        // are in view. With rows 50 high and 20 rows, i = 5 gives (5-3)*50 = 100, which lies
        // inside 0..600, so y = 99.99; i = -1 clamps to 0.
        if (PlayerController.Main.GetComponent<UnityEngine.InputSystem.PlayerInput>().currentControlScheme=="Gamepad")
        {
            GetComponent<RectTransform>().localPosition = new Vector2(0, Mathf.Clamp((i - 3) * Representation.GetComponent<RectTransform>().sizeDelta.y,0, Mathf.Max(0, (representations.Count-8) * Representation.GetComponent<RectTransform>().sizeDelta.y)) - 0.01f);
        }
    }

    public void ShowList(List<Item> list)
    {

        int oldCount = representations.Count;

        // oldCount is taken first because the list shrinks on every RemoveAt(0); Destroy takes
        // effect at frame end, but the row leaves the list at once.
        for (int i = 0; i < oldCount; i++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }

        oldCount = 0;
        
        int j = 0;
        CurrentList = list;
        foreach (Item it in CurrentList) 
        {
            GameObject rowObject = Instantiate(Representation);
            rowObject.transform.SetParent(transform, false);
            rowObject.GetComponent<RectTransform>().position = GetComponent<RectTransform>().position;
            RectTransform rt = rowObject.GetComponent<RectTransform>();
            // Rows stack downward from the list's origin: with a row 40 high and DownOffset 5, row
            // 2 sits 90 units down, plus ConstOffset.
            rt.localPosition = rt.localPosition +Vector3.down*(Representation.GetComponent<RectTransform>().rect.height+DownOffset)*j+ ConstOffset;
            ContainerViewItemRepresentation representation = rowObject.GetComponent<ContainerViewItemRepresentation>();
            representation.AssociatedIndex = j;
            representation.view = this;
            representations.Add(representation);
            representation.Initialize(it);
            j++;
        }

        // The content height covers every row, so the whole list can be scrolled; an empty list
        // gives height 0.
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, j * (Representation.GetComponent<RectTransform>().rect.height+DownOffset));

        // A choice still inside the new list is highlighted again; otherwise ChosenIndex falls
        // back to 0 without tinting that row.
        if (ChosenIndex<CurrentList.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<UnityEngine.UI.Image>().color = chosenColor;

        }
        else
        {
            ChosenIndex = 0;
        }
        
    }


    public void GetInput(Vector2 vec)
    {
        if (ChosenIndex<0)
        {
            return;
        }
            // temp counts the seconds since the last step. Once it passes 0.15, a tilt beyond 0.02
            // moves one row and resets it, so holding the stick repeats about every 0.15 s. With
            // the stick centred, temp stays above the threshold, so the next tilt reacts at once.
            if (temp > 0.15f)
            {
                if (vec.y > 0.02f)
                {
                    if (ChosenIndex>0)
                    {
                    Select(ChosenIndex - 1);
                }
                temp = 0;
                }
                if (vec.y < -0.02f)
                {
                    if (ChosenIndex<CurrentList.Count-1)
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
        

        // A firm push right hands the selection to the equipment view's first slot; the early
        // return skips this while ChosenIndex is below 0.
        if (vec.x>0.5f)
        {
            if (View!=null)
            {
                View.equipmentView.Select(0,false);
            }

        }
    }

}
