/*
 * Builds and drives the slot widgets for one ship's equipment. ShowList lays the ship's slots out
 * as two horizontal rows: weapon slots in the attack row and every other type in the equip row.
 * Select, GetInput and InitializeSlotSelection keep at most one slot highlighted across both rows,
 * stored as ChosenIndex (attack) or ChosenIndex2 (equip), with -1 meaning none. While the owning
 * window's OnChooseEquip is set, only slots whose type matches View.EqToChooseSlotFor can be
 * selected. UnEquip and ConfirmEquip act on the highlighted slot and then have the window rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class InventoryEquipmentView : MonoBehaviour
{
    public Ship targetShip;
    public GameObject Representation;
    /// <summary>
    /// Widgets for weapon slots in left-to-right order; each one's AssociatedIndex equals its
    /// position in this list.
    /// </summary>
    public List<EquipmentSlotRepresentation> rowAttack;
    public List<EquipmentSlotRepresentation> rowEquip;
    public Vector3 ConstOffset;
    public float DownOffset;

    public Vector3 EquipOffset;

    public List<EquipmentSlot> CurrentList=new List<EquipmentSlot>();

    public Equipment EqToPlace=null;
    /// <summary>
    /// Seconds accumulated since the last stick move; GetInput acts on the stick only once this
    /// passes 0.15.
    /// </summary>
    public float temp;

    public InventoryEquipmentWindow View;

    /// <summary>
    /// Highlighted slot in rowAttack, or -1. A valid selection in one row resets the other row's
    /// index to -1.
    /// </summary>
    public int ChosenIndex;
    public int ChosenIndex2;


    /// <summary>
    /// Drops any pending item and rebuilds both rows from targetShip, leaving no slot selected.
    /// </summary>
    public void Initialize()
    {
        EqToPlace = null;
        ShowList(targetShip.EquipmentSlots);
        ChosenIndex=-1;
        ChosenIndex2=-1;

    }
    public void ShowList(List<EquipmentSlot> list)
    {
        ChosenIndex = -1;
        ChosenIndex2 = -1;
        // The count is read first because RemoveAt shrinks the list; removing element 0 that many
        // times destroys and drops every widget.
        int num = rowEquip.Count;
        for (int i = 0; i < num; i++)
        {
            Destroy(rowEquip[0].gameObject);
            rowEquip.RemoveAt(0);
        }
        num = 0;
        num = rowAttack.Count;
        for (int i = 0; i < num; i++)
        {
            Destroy(rowAttack[0].gameObject);
            rowAttack.RemoveAt(0);
        }
        num = 0;
        int x = 0;
        int y = 0;
        CurrentList = list;
        bool isEquipRow = true;
        // x and y count placed slots in the equip and attack rows separately, so each row starts
        // at index 0 however the types interleave in the list.
        foreach (EquipmentSlot slot in CurrentList)
        {
            if (slot.Type == EquipmentType.Weapon)
                isEquipRow = false;
            else isEquipRow=true;
            GameObject slotObject = Instantiate(Representation);
            slotObject.transform.SetParent(transform, false);
            // Each widget starts from this view's own local position and is then shifted along its
            // row.
            slotObject.GetComponent<RectTransform>().localPosition = GetComponent<RectTransform>().localPosition;
            int index=0;
            if (isEquipRow)
            {
                index = x;
                
            }
            else
            {
                index=y;
                
            }
            // Each step along a row is the prefab width plus DownOffset. With width 80 and
            // DownOffset 10, the third slot of a row (index 2) sits 180 units right of the start,
            // plus ConstOffset.
            slotObject.GetComponent<RectTransform>().localPosition += Vector3.right * (Representation.GetComponent<RectTransform>().rect.width + DownOffset) * index + ConstOffset;

            if (isEquipRow)
            {
                // Only equip-row widgets get the extra EquipOffset, which moves that row apart
                // from the attack row.
                slotObject.GetComponent<RectTransform>().localPosition += EquipOffset;
            }

            EquipmentSlotRepresentation slotView = slotObject.GetComponent<EquipmentSlotRepresentation>();
            slotView.AssociatedIndex = index;
            if (!isEquipRow)
            {
                // up is set only on weapon-slot widgets; equip-row widgets keep the prefab's
                // value.
                slotView.up = true;
            }
            slotView.view = this;
            if (isEquipRow)
            {
                rowEquip.Add(slotView);
            }
            else rowAttack.Add(slotView);

            slotView.Initialize(slot);
            
            if (isEquipRow)
            {
                x++;
            }
            else y++;
        }
    }



    /// <summary>
    /// Highlights slot i of the attack row (up true) or of the equip row. It greys that slot and
    /// turns the previously greyed slot in the same row back to white. An i of -1 only clears that
    /// row's selection.
    /// </summary>
    public void Select(int i,bool up)
    {
        bool isEquipping = false;
        if (View != null) isEquipping = View.OnChooseEquip;
        // While a slot is being chosen for an item, a slot of another type is refused, and the
        // call returns with the highlight unchanged.
        if (i>-1 & isEquipping)
        {
            if (up)
            {
                if (rowAttack[i].target.Type != View.EqToChooseSlotFor.Type) return; 
            }
            else
            {
                if (rowEquip[i].target.Type != View.EqToChooseSlotFor.Type) return;
            }
        }
        if (i > -1 && View!=null)
        {
            
            // A real slot choice tells the window to take focus away from the item list.
            View.ClickedOnEquipment();
        }
        if (up)
        {
            if (ChosenIndex > -1)
            {
                rowAttack[ChosenIndex].GetComponent<Image>().color = Color.white;
            }
            if (i > -1)
            {
                rowAttack[i].GetComponent<Image>().color = Color.gray;
                // Choosing in one row clears the other, so after a valid selection at most one
                // slot is highlighted.
                if (ChosenIndex2 > -1)
                {
                    rowEquip[ChosenIndex2].GetComponent<Image>().color = Color.white;
                }
                ChosenIndex2 = -1;
                
            }
            ChosenIndex = i;
        }
        else
        {
            if (ChosenIndex2 > -1)
            {
                rowEquip[ChosenIndex2].GetComponent<Image>().color = Color.white;
            }
            if (i > -1)
            {
                rowEquip[i].GetComponent<Image>().color = Color.gray;
                if (ChosenIndex > -1)
                {
                    rowAttack[ChosenIndex].GetComponent<Image>().color = Color.white;
                }
                ChosenIndex = -1;
                
            }
            ChosenIndex2 = i;
        }
    }

    /// <summary>
    /// Outside slot-choosing mode, this empties the highlighted slot into the container chosen in
    /// the item list. The window then rebuilds both lists.
    /// </summary>
    public void UnEquip()
    {
        if (!View.OnChooseEquip)
        {
            if (ChosenIndex > -1)
            {
                rowAttack[ChosenIndex].target.UnEquip(View.ItemList.ContainerChosen);
            }
            if (ChosenIndex2 > -1)
            {
                rowEquip[ChosenIndex2].target.UnEquip(View.ItemList.ContainerChosen);
            }
            View.Initialize();
        }
    }

    /// <summary>
    /// Moves the highlight from stick input once a slot is selected. A move needs temp above 0.15 s
    /// and resets it; calls in between add Time.deltaTime, which sets the repeat rate while the
    /// stick is held.
    /// </summary>
    public void GetInput(Vector2 vec)
    {
        if (ChosenIndex2 > -1 || ChosenIndex>-1)
        {
            bool up = false;
            if (ChosenIndex > -1) up = true;
            else up = false;

            if (temp>0.15f)
            {
                if (vec.x > 0.02f)
                {
                    if (up)
                    {
                        if (ChosenIndex < rowAttack.Count - 1)
                        {
                            
                            int index = ChosenIndex+1;

                            

                            // While a slot is being chosen, this skips forward to the next slot
                            // whose type matches the item. If none matches, index stays on the
                            // adjacent slot and Select refuses it, so the highlight stays where it
                            // is.
                            if(View.OnChooseEquip&&rowAttack[index].target.Type != View.EqToChooseSlotFor.Type)
                            {
                                for (int i = 0; i < rowAttack.Count-index; i++)
                                {
                                    if (rowAttack[index + i].target.Type == View.EqToChooseSlotFor.Type)
                                    {
                                        index += i;
                                        break;
                                    }
                                }
                            }
                            Select(index, up);
                        }
                    }
                    else if (ChosenIndex2 < rowEquip.Count - 1)
                    {
                        int index = ChosenIndex2+1;
                        if (View.OnChooseEquip && rowEquip[index].target.Type != View.EqToChooseSlotFor.Type)
                        {
                            for (int i = 0; i < rowEquip.Count - index; i++)
                            {
                                if (rowEquip[index + i].target.Type == View.EqToChooseSlotFor.Type)
                                {
                                    index += i;
                                    break;
                                }
                            }
                        }
                        Select(index, up);
                    }
                    temp = 0f;
                }
                if (vec.x < -0.02f)
                {
                    if (up)
                    {
                        // Moving left from slot 0 gives -1, which clears this row's selection; the
                        // check at the end then hands focus elsewhere.
                        int index = ChosenIndex -1;
                        if (index > -1 && View.OnChooseEquip && rowAttack[index].target.Type != View.EqToChooseSlotFor.Type)
                        {
                            // Searches leftward for a matching slot. If none is found, Select
                            // refuses the unmatched one and nothing moves.
                            for (int i =index; i > -1; i--)
                            {
                                if (rowAttack[i].target.Type == View.EqToChooseSlotFor.Type)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        Select(index, up);
                    }
                    else
                    {
                        int index = ChosenIndex2 - 1;
                        if (index > -1 && View.OnChooseEquip && rowEquip[index].target.Type != View.EqToChooseSlotFor.Type)
                        {
                            for (int i = index; i > -1; i--)
                            {
                                if (rowEquip[i].target.Type == View.EqToChooseSlotFor.Type)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        Select(index, up);
                    }
                    temp = 0f;
                }
                // A strong vertical push (above 0.95) jumps to the other row at the same position,
                // clamped into that row's range. From attack slot 4 with three equip slots, this
                // calls Select(2, false).
                if (Mathf.Abs(vec.y) > 0.95f)
                {
                    if (up)
                    {
                        
                        Select(Mathf.Clamp(ChosenIndex,0,rowEquip.Count-1), !up);
                    }
                    else
                    {
                        Select(Mathf.Clamp(ChosenIndex2,0,rowAttack.Count-1), !up);
                    }
                    temp = 0f;
                }
            }
            else temp += Time.deltaTime;

            // If both rows end with nothing selected, focus goes to the item list's first entry,
            // or to the first equip slot when the list is empty.
            if ((ChosenIndex2 <= -1 && ChosenIndex <= -1) &&View!=null)
            {
                if (View.ItemList.CurrentList.Count > 0)
                {
                    View.ItemList.Select(0);
                }
                else
                {
                    Select(0, false);
                }
            }
        }
    }
    /// <summary>
    /// Colours every slot red or white by whether its type matches eq, then selects the first
    /// matching slot of each row in turn. The equip-row call clears the attack choice, so when both
    /// rows have a match, the equip match ends selected. If no slot matches anywhere, the choice is
    /// cancelled.
    /// </summary>
    public void InitializeSlotSelection(Equipment eq)
    {
        int firstAttackMatch = -1;
        int firstEquipMatch = -1;
        foreach (EquipmentSlotRepresentation slotView in rowAttack)
        {
            if (slotView.target.Type != eq.Type)
            {
                slotView.GetComponent<Image>().color = Color.red;
            }
            else
            {
                slotView.GetComponent<Image>().color = Color.white;
                if(firstAttackMatch<0)firstAttackMatch = slotView.AssociatedIndex;
            }
        }
        foreach (EquipmentSlotRepresentation slotView in rowEquip)
        {
            if (slotView.target.Type != eq.Type)
            {
                slotView.GetComponent<Image>().color = Color.red;
            }
            else
            {
                slotView.GetComponent<Image>().color = Color.white;
                if (firstEquipMatch < 0) firstEquipMatch = slotView.AssociatedIndex;
            }
        }
        if (firstAttackMatch > -1)
        {
            Select(firstAttackMatch, true);
        }
        if (firstEquipMatch > -1)
        {
            Select(firstEquipMatch, false);
        }
        if(firstAttackMatch < 0 && firstEquipMatch < 0)
        {
            CancelEquip();
        }
    }

    public void CancelEquip()
    {
        View.Initialize();
    }
    /// <summary>
    /// Equips View.EqToChooseSlotFor from the chosen container into the highlighted slot, using the
    /// attack row when its index is set. The mode is left and the window rebuilt whether or not any
    /// slot was highlighted.
    /// </summary>
    public void ConfirmEquip()
    {
        if (View.OnChooseEquip)
        {
            if (ChosenIndex > -1 || ChosenIndex2 > -1)
            {
                if (ChosenIndex > -1) rowAttack[ChosenIndex].target.Equip(View.ItemList.ContainerChosen, View.EqToChooseSlotFor);
                else rowEquip[ChosenIndex2].target.Equip(View.ItemList.ContainerChosen, View.EqToChooseSlotFor);
            }
        }
        View.OnChooseEquip = false;
        View.Initialize();
    }

    /// <summary>
    /// Clears the highlight in both rows.
    /// </summary>
    public void Reset()
    {
        Select(-1, true);
        Select(-1,false);
    }
}
