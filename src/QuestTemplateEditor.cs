/*
 * An editor panel for the quest templates in a QuestTemplateBase, found in the scene when none is
 * assigned. New adds a QuestTemplate before base.NewObject and leaves it unselected. Delete
 * removes and deselects the selected quest. Change notices refresh the list first.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestTemplateEditor : BaseEditor
{
    public QuestTemplateBase Base;
    // Start is called before the first frame update
    void Start()
    {
        if (Base == null)
        {
            Base = FindObjectOfType<QuestTemplateBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        Base.Templates.Add(new QuestTemplate());
        base.NewObject();
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(Base.GetAll());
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
            Base.Templates.Remove(objectList.Holder.SelectedObject as QuestTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
