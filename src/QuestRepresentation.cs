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

    public void Initialize(Quest tg, int ind)
    {
        Target = tg;
        Name.text = tg.Name;
        Index = ind;

    }

    public void OnThisChosen()
    {
        Main.OnChosenIndex(Index);
        InterfaceCore.Main.ButtonSelection();
    }
}
