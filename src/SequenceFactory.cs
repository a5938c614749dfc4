/*
 * Builds a Sequence for a context and asker. It works either from raw script text wrapped in a
 * one-off template or from a stored template looked up by ID.
 */
using UnityEngine;

public static class SequenceFactory
{
    public static Sequence DynamicSequence (string text, Context cont, Person asker)
    {
        SequenceTemplate seqTemp = new SequenceTemplate();
        // The one-off template's ID is a single space, and it is not added to the sequence base.
        seqTemp.ID = " ";
        seqTemp.Scr = text;
        Debug.Log("dynamic sequence: " + text);
        return new Sequence(seqTemp, cont, asker);
    }

    public static Sequence GetSequenceByID(string id, Context cont, Person asker)
    {
        // An unknown ID gives null, as GetByID does.
        SequenceTemplate template = DatabaseCollection.Main.seqBase.GetByID(id);
        return template == null ? null : new Sequence(template, cont, asker);
    }
}
