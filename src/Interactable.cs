/// <summary>
/// Contract exposing an action string, an Interact call and a float distance.
/// </summary>
public interface Interactable
{
	string GetAction();

	void Interact();

	float GetDistance();
}
