/*
 * An editor panel for the sequence templates in the database collection's sequence base.
 * UpdateList sends that base's list without calling the base editor's version. New adds an
 * unselected template, and Delete removes the selection and then clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SequenceEditor : BaseEditor
{
    void Start()
    {
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        DatabaseCollection.Main.seqBase.Templates.Add(new SequenceTemplate());
        UpdateList();
    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        if (objectList.Holder.SelectedObject != null)
        {
            DatabaseCollection.Main.seqBase.Templates.Remove(objectList.Holder.SelectedObject as SequenceTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }

    public override void UpdateList()
    {
        objectList.SendList(DatabaseCollection.Main.seqBase.GetAll());
    }

    public override void Close()
    {
        base.Close();
    }
}
