/*
 * An editor panel for mob base templates, stored in the MobBaseBase referenced by DecorBase and
 * found in the scene when unset. New adds a template before base.NewObject and does not select it.
 * Copy builds a fresh template from the selected one's file content, adds it and selects it.
 * Delete removes and deselects the selected template.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobBaseEditor : BaseEditor
{
    public MobBaseBase DecorBase;
    // Start is called before the first frame update
    void Start()
    {
        if (DecorBase == null)
        {
            DecorBase = FindObjectOfType<MobBaseBase>();
        }
        UpdateList();
    }

    public override void NewObject()
    {
        DecorBase.Templates.Add(new MobBaseTemplate());
        base.NewObject();
        UpdateList();
    }

    public override void CopyObject()
    {
        base.CopyObject();
        if (objectList.Holder.SelectedObject != null)
        {
            // The clone starts as a blank template and takes its values only from the original's
            // serialized content through FillFromJson.
            MobBaseTemplate Clone = new MobBaseTemplate();
            Clone.FillFromJson((objectList.Holder.SelectedObject as MobBaseTemplate).GetFileContent());
            DecorBase.Templates.Add(Clone);
            UpdateList();
            objectList.SelectObject(Clone);
        }
        UpdateList();
    }

    public override void UpdateList()
    {
        base.UpdateList();
        objectList.SendList(DecorBase.GetAll());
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
            DecorBase.Templates.Remove(objectList.Holder.SelectedObject as MobBaseTemplate);
            UpdateList();
            objectList.Holder.SelectedObject = null;
        }
    }
}
