/*
 * One button in the adventure node view, where func says whether it stands for a location, a state
 * or a transition. PushObj sets the label and stores the index. onPressed hands that index to the
 * matching Select method on view, so func must hold the same string for both calls.
 */
using UnityEngine;
using TMPro;

public class ChoiceRepresentation : MonoBehaviour
{
    public string func = "Location";
    public TextMeshProUGUI label;
    public AdventureNodeView view;
    public int ObjNum;

    public void PushObj(object obj, int num)
    {
        if (func == "Location")
        {
            Location loc = obj as Location;
            // For null or a non-Location object, the return leaves both the label and ObjNum
            // unchanged.
            if (loc == null)
            {
                Debug.Log("Warning! Location sent was null");
                return;
            }
            label.text = loc.ID;
        }

        if (func == "State")
        {
            // A state is shown only by its index; obj is not read.
            label.text = num.ToString();
        }

        if (func == "Transition")
        {
            Transition transition = obj as Transition;
            // A non-Transition obj makes transition null and this line throws.
            label.text = transition.Destination;
        }

        // This stored index is what onPressed later passes to view.
        ObjNum = num;
    }
    

    public void onPressed()
    {
        if (func == "Location")
        {
            view.SelectLocation(ObjNum);
        }

        if (func == "State")
        {
            view.SelectState(ObjNum);
        }

        if (func == "Transition")
        {
            view.SelectTransition(ObjNum);
        }
    }
}
