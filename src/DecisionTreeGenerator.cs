/*
 * Stub generator; its mercy dialogue method returns null.
 */
using MoonSharp.Interpreter;
using UnityEngine;

public static class DecisionTreeGenerator
{
    public static DecisionNode GenerateMercyDialogue()
    {
        return null;
    }
}
