/*
 * Edits the EventTemplate list of an EventTemplateBase, which is looked up in the scene when not
 * assigned. New and delete change EventBase.Templates, and UpdateList then re-sends
 * EventBase.GetAll() to objectList. NotifyOfChange refreshes the list before the base editor
 * handles the change.
 */
using UnityEngine;

public class EventTemplateEditor : BaseEditor
{
    public EventTemplateBase EventBase;
    // Start is called before the first frame update
    void Start()
    {
        if (EventBase == null)
        {
            EventBase = FindObjectOfType<EventTemplateBase>();

        }
        UpdateList();
    }
    public override void NewObject()
    {

        // Added before base.NewObject runs.
        EventBase.Templates.Add(new EventTemplate());

        base.NewObject();
        UpdateList();

    }



    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(EventBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);

    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        // Removal runs only with a selection, which is cleared after the refresh.
        if (objectList.Holder.SelectedObject != null)
        {
            EventBase.Templates.Remove(objectList.Holder.SelectedObject as EventTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
