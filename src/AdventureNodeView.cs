/*
 * Shows and edits one Adventure: its ID, its entry point, its locations, and the states (plain
 * strings) and transitions of the selected location. SendObject takes the adventure and selects
 * location 0. Each add or delete method changes currentAdventure and then calls UpdateView, which
 * re-sends the locations and reselects the stored indexes. LocationSelected, StateSelected and
 * TransitionSelected are shared state. SelectLocation loads the states and transitions and selects
 * one of each. The Update methods copy input field text back into the model at those indexes.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class AdventureNodeView : ParameterList
{
    /// <summary>
    /// Set by SendObject. Every other method dereferences it, so SendObject must run first.
    /// </summary>
    public Adventure currentAdventure;

    /// <summary>
    /// Index into currentAdventure.Locations. StateSelected and TransitionSelected index into the
    /// lists of this location.
    /// </summary>
    public int LocationSelected = 0;

    public LocationList locationList;
    public LocationList stateList;
    public LocationList transitionList;

    public int StateSelected = 0;
    public int TransitionSelected = 0;

    public TMP_InputField IDtext;
    public TMP_InputField StartingLocation;

    public TMP_InputField LocationID, LocationDescription, LocationIllustration;
    public TMP_InputField TransitionDescription, TransitionDestination, TransitionAction, TransitionCondition;
    public TMP_InputField StateDescription;

    public Image Preview;

    void Start()
    {
        
    }

    public override void SendObject(object obj)
    {

        // Only the exact Adventure type matches. Any other object, including a subclass, leaves
        // the view unchanged.
        if(obj.GetType().IsEquivalentTo(typeof(Adventure)))
        {
            currentAdventure = (Adventure)obj;
            if (currentAdventure.ID != "")
            {
                IDtext.text = currentAdventure.ID;
                StartingLocation.text = currentAdventure.EntryPoint;
            }
            else
            {
                // With an empty ID a marker text is shown, and the entry point field keeps
                // whatever it showed before.
                IDtext.text = "___!NO!ID!___";
            }
            locationList.SendList(currentAdventure.Locations, "Location");
            SelectLocation(0);
        }
    }

    public void UpdateView()
    {
        locationList.SendList(currentAdventure.Locations, "Location");
        // Reselects the stored indexes, stepping each back into range. For example, after the last
        // of 3 states is deleted, StateSelected 2 becomes 1.
        SelectLocation(LocationSelected, StateSelected, TransitionSelected);
    }

    public void AddLocation()
    {
        currentAdventure.Locations.Add(new Location());
        UpdateView();
    }
    public void DeleteLocation()
    {
        currentAdventure.Locations.RemoveAt(LocationSelected);
        UpdateView();
    }

    public void AddState()
    {
        currentAdventure.Locations[LocationSelected].States.Add(" ");
        UpdateView();

    }
    public void DeleteState()
    {
        // Both indexes are checked, so with no locations or no states this only refreshes the
        // view.
        if (LocationSelected < currentAdventure.Locations.Count && StateSelected < currentAdventure.Locations[LocationSelected].States.Count)
        {
            currentAdventure.Locations[LocationSelected].States.RemoveAt(StateSelected);
        }
        UpdateView();

    }
    public void AddTransition()
    {
        currentAdventure.Locations[LocationSelected].Transitions.Add(new Transition());
        UpdateView();
    }

    public void DeleteTransition()
    {
        currentAdventure.Locations[LocationSelected].Transitions.RemoveAt(TransitionSelected);
        UpdateView();

    }

    public void SelectLocation(int num, int state = 0, int trans = 0)
    {
        // An index past the end is lowered to Count - 1. With no locations it becomes -1.
        if(num >= currentAdventure.Locations.Count)
        {
            for(; num >= currentAdventure.Locations.Count; num--)
            {

            }

        }
        // -1 means the list is empty. The fields keep their old text, and LocationSelected keeps
        // its previous value.
        if(num == -1)
        {
            return;
        }
        // ChooseOption gets the old index before LocationSelected is overwritten.
        locationList.ChooseOption(num, LocationSelected);
        LocationSelected = num;
        LocationID.text = currentAdventure.Locations[num].ID;
        LocationDescription.text = currentAdventure.Locations[num].Description;
        LocationIllustration.text = currentAdventure.Locations[num].Illustration;
        // States and transitions must be loaded for the new location before they are selected,
        // because the selections index into those lists.
        LoadStates();
        LoadTransitions();
        SelectState(state);
        SelectTransition(trans);
    }

    public void LoadStates()
    {
        stateList.SendList(currentAdventure.Locations[LocationSelected].States, "State");

    }

    public void LoadTransitions()
    {
        transitionList.SendList(currentAdventure.Locations[LocationSelected].Transitions, "Transition");

    }

    public void SelectState(int num)
    {
        if(num >= currentAdventure.Locations[LocationSelected].States.Count)
        {
            for(; num >= currentAdventure.Locations[LocationSelected].States.Count; num--)
            {

            }

        }
        if(num == -1)
        {
            return;
        }
        // As with locations, ChooseOption receives the previous StateSelected before it is
        // replaced.
        stateList.ChooseOption(num, StateSelected);

        StateSelected = num;
        StateDescription.text = currentAdventure.Locations[LocationSelected].States[StateSelected];

    }

    public void SelectTransition(int num)
    {
        if(num >= currentAdventure.Locations[LocationSelected].Transitions.Count)
        {
            for(; num >= currentAdventure.Locations[LocationSelected].Transitions.Count; num--)
            {

            }

        }
        if(num == -1)
        {
            return;
        }

        transitionList.ChooseOption(num, TransitionSelected);
        TransitionSelected = num;
        Transition trans = currentAdventure.Locations[LocationSelected].Transitions[TransitionSelected];
        TransitionDescription.text = trans.Description;
        TransitionDestination.text = trans.Destination;
        TransitionAction.text = trans.Action;
        TransitionCondition.text = trans.Condition;
    }

    public void UpdateState()
    {
        // The early returns skip writing when there is nothing to write into. StateSelected is
        // used as is, so it must point at an existing state.
        if(currentAdventure.Locations.Count == 0)
        {
            return;
        }
        if(currentAdventure.Locations[LocationSelected].States.Count == 0)
        {
            return;
        }
        currentAdventure.Locations[LocationSelected].States[StateSelected] = StateDescription.text;
    }

    public void UpdateTransition()
    {
        if(currentAdventure.Locations.Count == 0)
        {
            return;
        }
        if(currentAdventure.Locations[LocationSelected].Transitions.Count == 0)
        {
            return;
        }
        Transition trans = currentAdventure.Locations[LocationSelected].Transitions[TransitionSelected];
        trans.Description = TransitionDescription.text;
        trans.Destination = TransitionDestination.text;
        trans.Action = TransitionAction.text; 
        trans.Condition = TransitionCondition.text;
        // Hands the edited transition and its index to its row in transitionList instead of
        // resending the whole list.
        transitionList.representations[TransitionSelected].PushObj(trans, TransitionSelected);
    }

    public void UpdateLocation()
    {
        int num = LocationSelected;

        if (currentAdventure.Locations.Count == 0)
        {
            return;
        }
        currentAdventure.Locations[num].ID = LocationID.text;
        currentAdventure.Locations[num].Description = LocationDescription.text;
        currentAdventure.Locations[num].Illustration = LocationIllustration.text;
        // Same as for transitions: only the edited location's row is given the new object.
        locationList.representations[LocationSelected].PushObj(currentAdventure.Locations[num], num);


    }

    /// <summary>
    /// Writes straight to the adventure. Nothing is re-sent to the lists.
    /// </summary>
    public void UpdateAdventure()
    {
        currentAdventure.ID = IDtext.text;
        currentAdventure.EntryPoint = StartingLocation.text;

    }
    public void ShowAdventure(Adventure adv)
    {

    }

    public void UpdatePreview()
    {
        // The sprite is looked up by the location's Illustration text in the shared graphics
        // store.
        Preview.sprite = DatabaseCollection.Main.graphics.GetSprite(currentAdventure.Locations[LocationSelected].Illustration);
    }

}
