/*
 * An editor panel for the person templates in a PeopleTemplateBase, which Start searches for in
 * the scene if unset. New adds a blank PersonTemplate, refreshes the list and selects the
 * template. Delete removes the selected person and clears the selection. Every change notice
 * refreshes the list before the base editor sees it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PeopleEditor : BaseEditor
{
    public PeopleTemplateBase PeopleBase;
    // Start is called before the first frame update
    void Start()
    {
        if (PeopleBase == null)
        {
            PeopleBase = FindObjectOfType<PeopleTemplateBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        PersonTemplate temp = new PersonTemplate();
        PeopleBase.Templates.Add(temp);
        UpdateList();
        objectList.SelectObject(temp);
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(PeopleBase.GetAll());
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
            PeopleBase.Templates.Remove(objectList.Holder.SelectedObject as PersonTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
