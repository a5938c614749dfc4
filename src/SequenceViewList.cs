/*
 * Edits a sequence template through two input fields. SendObject shows only objects whose type is
 * exactly SequenceTemplate. Each field's change handler writes back to the shown template, and an
 * ID change also refreshes the editor list so the new name appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class SequenceViewList : ParameterList
{
    public InputField ID;
    public InputField Scr;
    public SequenceTemplate currentSequence;
    public void OnChangedID()
    {
        currentSequence.ID = ID.text;
        Editor.UpdateList();
    }

    public void OnChangedSeq()
    {
        currentSequence.Scr = Scr.text;
    }

    public void UpdateView()
    {
    }

    public override void SendObject(object obj)
    {
        if (obj.GetType().IsEquivalentTo(typeof(SequenceTemplate)))
        {
            ShowSeq((SequenceTemplate)obj);
        }
    }

    public void ShowSeq(SequenceTemplate seq)
    {
        currentSequence = seq;
        ID.text = seq.ID;
        Scr.text = seq.Scr;
    }
}
