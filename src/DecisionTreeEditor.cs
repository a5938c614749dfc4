/*
 * Edits the decision trees in DatabaseCollection.Main.treeBase. Creating or deleting changes that
 * list, and UpdateList re-sends it to objectList so the shown entries match the data.
 */
using TMPro;
using UnityEngine;

public class DecisionTreeEditor : BaseEditor
{


    // Start is called before the first frame update
    void Start()
    {
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();

        DatabaseCollection.Main.treeBase.Trees.Add(new DecisionTree());

        UpdateList();
    }

    public override void DeleteObject()
    {

        base.DeleteObject();
        // Removal runs only when something is selected. The selection is cleared after the refresh
        // so it no longer refers to the removed tree.
        if (objectList.Holder.SelectedObject != null)
        {
            DatabaseCollection.Main.treeBase.Trees.Remove(objectList.Holder.SelectedObject as DecisionTree);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }

    public override void UpdateList()
    {

        objectList.SendList(DatabaseCollection.Main.treeBase.GetObjectList());

    }


    public override void Close()
    {
        base.Close();

    }
}
