/*
 * Fills an ArrayParameter dropdown from the scene InfoPieceBase's GetAll, showing each entry's ID
 * as its label. Options and the dropdown share order, and the base SetOptions runs last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ArrayInfoPieceParameter : ArrayParameter
{
    public override void SetOptions()
    {
        Options = new List<object>();
        Options.AddRange(FindObjectOfType<InfoPieceBase>().GetAll());
        List<Dropdown.OptionData> sendList = new List<Dropdown.OptionData>();
        foreach (object obj in Options)
        {
            sendList.Add(new Dropdown.OptionData((obj as InfoPiece).ID));
        }
        Chooser.GetComponent<Dropdown>().options = sendList;
        base.SetOptions();
    }
}
