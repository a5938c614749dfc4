/*
 * Runs a one-shot idle decision. If DecisionTree names a known node, the controller reacts to that
 * node's first choice, a person with under 100 money gets 300, and the mode completes. "default"
 * is replaced by the person's own IdleMode and retried. An unknown name, or one that still
 * resolves to "default", leaves the mode without ending.
 */
using UnityEngine;
using MoonSharp.Interpreter;
[MoonSharpUserData]
public class IdleMode : ControllerMode
{
    public string DecisionTree;
    public IdleMode(string s)
    {
        DecisionTree = s;
    }
    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        if (DatabaseCollection.Main.treeBase.GetNodeFromID(DecisionTree) != null)
        {
            MainController.React(DatabaseCollection.Main.treeBase.GetNodeFromID(DecisionTree).GetFirst(MainController.person));
            if (MainController.person.Money < 100)
            {
                Subsidize();
            }
            End(GoalCompletionStatus.Completed);
        }
        else if(DecisionTree == "default")
        {
            DecisionTree = MainController.person.IdleMode;
            if (DecisionTree == "default")
                return;
            Initialize(controller);
        }
    }

    public void Subsidize()
    {
        MainController.person.Money += 300;
    }
}
