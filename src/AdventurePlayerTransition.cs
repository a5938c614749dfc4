/*
 * A clickable entry that shows one transition's description and, when pressed, asks
 * AdventurePlayer.Main to follow that transition. PushTransition fills and shows it, TurnOff hides
 * it, and OnButtonPressed uses whatever transition was last pushed.
 */
using UnityEngine;
using TMPro;

public class AdventurePlayerTransition : MonoBehaviour
{
    public UnityEngine.UI.Image image;
    public TextMeshProUGUI Description;
    public Transition transition;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void PushTransition(Transition tr, string control = "")
    {
        transition = tr;
        image.enabled = true;
        Description.enabled = true;
        // The control text is joined to the description with no separator, so any spacing must
        // already be in the passed string.
        Description.text = control + tr.Description;
    }
    public void TurnOff()
    {
        image.enabled = false;
        Description.enabled = false;
    }
    public void OnButtonPressed()
    {
        AdventurePlayer.Main.FollowTransition(transition);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
