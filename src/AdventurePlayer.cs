/*
 * Plays an Adventure as a menu. StartAdventure sets up the context and shows the location whose ID
 * matches EntryPoint, then opens the menu. ShowLocation fills in the text, keeps the transitions
 * whose condition passes for the player's person, and gives them to the buttons in order.
 * FollowTransition runs a transition's action and moves to its destination. One context object is
 * shared by every step of a run, and the adventure closes at the ExitPoint or at a location with
 * no transitions.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AdventurePlayer : JoystickControlledMenu
{
    private static AdventurePlayer _Main;
    /// <summary>
    /// Finds the first AdventurePlayer in the scene on first access and caches it; if there is none
    /// it returns null and searches again on the next access.
    /// </summary>
    public static AdventurePlayer Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindFirstObjectByType<AdventurePlayer>();
            }
            return _Main;
        }
    }

    public List<AdventurePlayerTransition> buttons = new List<AdventurePlayerTransition>();

    public Adventure currentAdventure;

    public TextMeshProUGUI Description;
    public Image Illustration;

    public Context context = new Context();

    public void StartAdventure(string adv)
    {
        StartAdventure(DatabaseCollection.Main.advBase.GetAdventureFromID(adv));
    }

    public void StartAdventure(string adv, Context cont)
    {
        StartAdventure(DatabaseCollection.Main.advBase.GetAdventureFromID(adv), cont);
    }

    /// <summary>
    /// A null context starts a fresh one. If no location has the EntryPoint ID, nothing is shown
    /// but the menu still opens.
    /// </summary>
    public void StartAdventure(Adventure adv, Context cont=null)
    {
        if (cont == null) context = new Context();
        else context = cont;

        currentAdventure = adv;

        string loc_to_find = adv.EntryPoint;

        foreach (Location l in currentAdventure.Locations)
        {
            if (l.ID == loc_to_find)
            {
                ShowLocation(l, -1);
                break;
            }
        }

        Open();
    }

    public void ShowLocation(Location loc, int state)
    {
        InterfaceCore.Main.ButtonChoiceMade();

        // Reaching ExitPoint ends the adventure.
        if (loc.ID == currentAdventure.ExitPoint)
        {
            FinishAdventure();
            return;
        }

        if (loc.Transitions.Count == 0)
        {
            FinishAdventure();
            return;
        }

        Description.text = loc.Description;
        // The state value picks an extra text from loc.States; -1 or an out-of-range index shows
        // only the description.
        if (loc.States.Count > state && state >= 0)
            Description.text += "\n\n"+loc.States[state];

        List<Transition> possible_transitions = new List<Transition>();

        foreach (Transition t in loc.Transitions)
        {
            if (context.CheckCondition(t.Condition, PlayerController.Main.person))
            {
                possible_transitions.Add(t);
            }
        }

        // Only as many transitions as there are buttons can be shown. With 3 buttons and 5 passing
        // transitions, the last two are dropped, and any unused buttons are turned off.
        for (int i = 0; i < buttons.Count; i++)
        {
            if (i < possible_transitions.Count)
                buttons[i].PushTransition(possible_transitions[i], "");
            else
                buttons[i].TurnOff();
        }

        Illustration.sprite = DatabaseCollection.Main.graphics.GetSprite(loc.Illustration);
    }

    /// <summary>
    /// The action sequence is launched before the move. A destination of "Cave:2" goes to location
    /// "Cave" with state 2, and "Cave" alone uses -1. If no location matches, the view stays as it
    /// was.
    /// </summary>
    public void FollowTransition(Transition tr)
    {
        SequenceFactory.DynamicSequence(tr.Action, context, PlayerController.Main.person).Launch();

        int state = -1;
        string dest = "";
        if (tr.Destination.Contains(":"))
        {
            dest = tr.Destination.Split(':')[0];
            state = int.Parse(tr.Destination.Split(':')[1]);
        }
        else
        {
            dest = tr.Destination;
        }

        foreach (Location l in currentAdventure.Locations)
        {
            if (l.ID == dest)
            {
                ShowLocation(l, state);
                return;
            }
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    public override void OnClose()
    {
        base.OnClose();

        // Closing moves the panel far above the view instead of deactivating it; OnOpen puts it
        // back at the local origin.
        transform.position = Vector3.up * 15000;
    }


    public void FinishAdventure()
    {
        Close();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
