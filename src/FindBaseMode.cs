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
    /// Hides DecisionTree.ID but reads and writes that same field, so both types see one ID.
    /// </summary>
    public new string ID { get { return base.ID; } set { base.ID = value; } }
}

// not editor
public class SendNodeReaction : DecisionReaction
{
}
