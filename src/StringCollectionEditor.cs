/*
 * Editor for StringCollection templates held by a StringCollectionBase, found in the scene when
 * none is assigned. New objects are appended and selected, and deletion removes the selected
 * object and clears the selection. Each of these changes calls UpdateList, which sends
 * STBase.GetAll() to objectList.
 */
using UnityEngine;

public class StringCollectionEditor : BaseEditor
{
    public StringCollectionBase STBase;

    // Start is called before the first frame update
    void Start()
    {
        if (STBase == null)
        {
            STBase = FindObjectOfType<StringCollectionBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {

        base.NewObject();

        StringCollection collection = new StringCollection();
        STBase.Templates.Add(collection);
        UpdateList();
        // The list is refreshed first so the new object is in it when selected.
        objectList.SelectObject(collection);
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(STBase.GetAll());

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
            STBase.Templates.Remove(objectList.Holder.SelectedObject as StringCollection);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
