public class PremadeDecisionTree : DecisionTree, Saveable
{
    /// <summary>
    /// Hides DecisionTree.ID but reads and writes that same field, so both types see one ID.
    /// </summary>
    public new string ID { get { return base.ID; } set { base.ID = value; } }
}
