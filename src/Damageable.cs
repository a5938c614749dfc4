/// <summary>
/// Contract pairing Damage and Repair, each taking a single float amount.
/// </summary>
public interface Damageable
{
	void Damage(float f);

	void Repair(float f);
}
