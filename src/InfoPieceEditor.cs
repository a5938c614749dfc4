/*
 * An editor panel for the info pieces in an InfoPieceBase, which Start looks up in the scene when
 * the field is left empty. New adds an empty InfoPiece, refreshes the list and selects the piece.
 * Delete removes the selected piece and clears the selection. Change notices refresh the list
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPieceEditor : BaseEditor
{
    public InfoPieceBase InfoBase;
    // Start is called before the first frame update
    void Start()
    {
        if (InfoBase == null)
        {
            InfoBase = FindObjectOfType<InfoPieceBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        InfoPiece ip = new InfoPiece();
        InfoBase.Templates.Add(ip);
        UpdateList();
        objectList.SelectObject(ip);
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(InfoBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        if (objectList.Holder.SelectedObject != null)
        {
            InfoBase.Templates.Remove(objectList.Holder.SelectedObject as InfoPiece);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
