using UnityEngine;

// not editor
public class FindBaseMode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

// not editor
public class LongTermGoalReaction : DecisionReaction
{
    /// <summary>
    /// Only calls the base Act, which has an empty body, so choosing this reaction has no effect.
    /// </summary>
    public override void Act(Person chooser, Context context)
    {
        base.Act(chooser, context);
    }
}

// not editor
public class LookForBase : MonoBehaviour
{
}

// not editor
public class PremadeDecisionTree : DecisionTree, Saveable
{
    /// <summary>
    /// This field hides DecisionTree.ID, so code that uses the base type reads and writes a
    /// different field.
    /// </summary>
    public string ID;
}

// not editor
public class SendNodeReaction : DecisionReaction
{
}
