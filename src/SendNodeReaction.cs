/// <summary>
/// A DecisionReaction subclass that adds or overrides nothing of its own.
/// </summary>
public class SendNodeReaction : DecisionReaction
{
}
