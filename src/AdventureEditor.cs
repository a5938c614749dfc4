/*
 * Edits the list of adventures in DatabaseCollection.Main.advBase. Creating or deleting changes
 * that list, and UpdateList then re-sends it to objectList so the shown entries match the data.
 */
using TMPro;
using UnityEngine;

public class AdventureEditor : BaseEditor
{


    // Start is called before the first frame update
    void Start()
    {
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();

        DatabaseCollection.Main.advBase.Adventures.Add(new Adventure());

        UpdateList();
    }

    public override void DeleteObject()
    {

        base.DeleteObject();
        // Removal runs only when something is selected. The selection is cleared after the refresh
        // so it no longer refers to the removed adventure.
        if (objectList.Holder.SelectedObject != null)
        {
            DatabaseCollection.Main.advBase.Adventures.Remove(objectList.Holder.SelectedObject as Adventure);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }

    public override void UpdateList()
    {

        objectList.SendList(DatabaseCollection.Main.advBase.GetObjectList());

    }


    public override void Close()
    {
        base.Close();

    }
}
