/*
 * Gives a base's command module a quest source and one resident person to talk to. Initialize
 * creates a person from a template matching the module's Params and hosts them on the parent
 * SpaceBase. It then attaches a StationController for that person, which Interact later uses to
 * open the base dialog. GetRandomQuest draws from quest templates tagged with the same Params.
 */
using System.Collections.Generic;
using UnityEngine;



public class CommandModuleFunctionality : SpaceBaseModuleFunctionality, Interactable
{
    public Quest CurrentQuest;

    public PersonContainer People = new PersonContainer();

    /// <summary>
    /// Tries the tag-matched templates in random order and discards each one whose Quest comes out
    /// Broken, so three matches build at most three quests. Returns null and leaves CurrentQuest
    /// unchanged if none works.
    /// </summary>
    public Quest GetRandomQuest()
    {
        List<QuestTemplate> temps = new List<QuestTemplate>();

        string parms = GetComponent<SpaceBaseModule>().Params;
        foreach(var x in DatabaseCollection.Main.qtBase.Templates)
        {
            if (x.Tags.Contains(parms))
            {
                temps.Add(x);
            }
        }

        while(temps.Count > 0)
        {
            int index = Random.Range(0, temps.Count);

            Quest quest = new Quest(temps[index], GetComponentInParent<SpaceBase>());
            if (!quest.Broken)
            {
                CurrentQuest = quest;
                return quest;
            }
            temps.RemoveAt(index);
        }

        return null;
    }

    public override void Initialize()
    {
        base.Initialize();
        People.HostEntity = GetComponentInParent<SpaceBase>();

        string parms = GetComponent<SpaceBaseModule>().Params;
        People.Passengers.Add(new Person(DatabaseCollection.Main.peopleTemplates.GetRandomWithTag(parms)));

        // Interact looks this component up with GetComponent, so it has to be added here before
        // any interaction.
        gameObject.AddComponent<StationController>().person = People.Passengers[0];

        OnRefresh();
    }

    public override void OnRefresh()
    {
        base.OnRefresh();
    }

    public string GetAction()
    {
        return "(E) Command Center";
    }

    public void Interact()
    {
        GetComponent<StationController>().React(DatabaseCollection.Main.treeBase.GetNodeFromID("BaseDialog").GetFirst(PlayerController.Main.person));
        PlayerController.Main.OnStationCommunicate(GetComponentInParent<SpaceBase>());
    }

    public float GetDistance()
    {
        return 5;
    }
}
