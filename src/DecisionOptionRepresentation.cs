/*
 * Edit row for one DecisionOption. Initialize copies the option's emotion values, text fields and
 * whether it has a next node into the controls, and UpdateObject writes the controls back.
 * UpdateObject does nothing until Initialized is set, and Initialize sets it only after every
 * field is filled, so a call made during filling changes nothing. The buttons show the next node
 * in the owning DecisionTreeNodeView or ask the view to delete this row's option.
 */
using UnityEngine;
using UnityEngine.UI;
public class DecisionOptionRepresentation : MonoBehaviour
{
    public DecisionOption Target;
    public InputField Description;
    public InputField Hapinness;
    public InputField Expectation;
    public InputField Curiousity;
    public InputField Admiration;
    public InputField Mode;
    public InputField Goal;
    public InputField InfoToShare;
    public InputField Condition;
    public InputField Sequence;
    public InputField SendToNext;
    public InputField ChangeCharacter;
    public Toggle SendsNextNode;
    public DecisionTreeNodeView view;
    bool Initialized;
    public void UpdateObject()
    {
        if (Initialized)
        {
            // float.Parse throws on empty or non-numeric text, which stops the update before any
            // later field is written.
            Target.Emotion.Hapinness = float.Parse(Hapinness.text);
            Target.Emotion.Expectation = float.Parse(Expectation.text);
            Target.Emotion.Curiousity = float.Parse(Curiousity.text);
            Target.Emotion.Admiration = float.Parse(Admiration.text);
            Target.NextMode = Mode.text;
            Target.NextGoal = Goal.text;
            Target.Sequence = Sequence.text;
            Target.Condition = Condition.text;
            Target.SendToNext = SendToNext.text;
            Target.ChangeCharacter = ChangeCharacter.text;
            Target.Description = Description.text;
            // Switching the toggle on creates an empty node only when none exists, so an existing
            // next node is kept; switching it off removes the link.
            if (Target.NextNode == null&&SendsNextNode.isOn)
            {
                Target.NextNode = new DecisionNode();
            }
            if (!SendsNextNode.isOn)
            {
                Target.NextNode = null;
            }

        }
    }
    public void Initialize(DecisionOption trg)
    {
        Target = trg;
        Hapinness.text = Target.Emotion.Hapinness.ToString();
        Expectation.text = Target.Emotion.Expectation.ToString();
        Curiousity.text = Target.Emotion.Curiousity.ToString();
        Admiration.text = Target.Emotion.Admiration.ToString();
        Mode.text = Target.NextMode;
        Goal.text = Target.NextGoal;
        Sequence.text = Target.Sequence;
        Condition.text = Target.Condition;
        SendToNext.text = Target.SendToNext;
        ChangeCharacter.text = Target.ChangeCharacter;
        Description.text = Target.Description;
        SendsNextNode.isOn = Target.NextNode != null;
        Initialized = true;
    }
    public void OnGetToNextNode()
    {
        // Does nothing when the option has no next node.
        if(Target.NextNode!=null)
        view.ShowNode(Target.NextNode);
    }
    public void OnDelete()
    {
        view.DeleteOption(this);
    }
}
