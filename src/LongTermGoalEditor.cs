/*
 * Editor screen for long-term goal templates. Creating or deleting a template changes the goal
 * base's template list, and every change refreshes the displayed list from the base. It finds a
 * goal base in the scene when none is assigned.
 */
using UnityEngine;

public class LongTermGoalEditor : BaseEditor
{
    public LongGoalBase GoalBase;

    // Start is called before the first frame update
    void Start()
    {
        if (GoalBase == null)
        {
            GoalBase = FindObjectOfType<LongGoalBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        base.NewObject();
        
        GoalBase.Templates.Add(new LongTermGoalTemplate());
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(GoalBase.GetAll());
    }

    public override void NotifyOfChange(object obj, object Sender = null)
    {
        UpdateList();
        base.NotifyOfChange(obj, Sender);
    }

    public override void DeleteObject()
    {
        base.DeleteObject();
        // Removal needs a selection. The selection is cleared after the list is refreshed.
        if (objectList.Holder.SelectedObject != null)
        {
            GoalBase.Templates.Remove(objectList.Holder.SelectedObject as LongTermGoalTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
