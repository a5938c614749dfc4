using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry in the quest list; it reports its stored index back to the quest window when clicked.
/// </summary>
public class QuestRepresentation : MonoBehaviour
{
    public Quest Target;
    public Text Name;
    public QuestWindow Main;

    public int Index;

    public void Initialize(Quest quest, int index)
    {
        Target = quest;
        Name.text = quest.Name;
        Index = index;

    }

    public void OnThisChosen()
    {
        Main.OnChosenIndex(Index);
        InterfaceCore.Main.ButtonSelection();
    }
}
