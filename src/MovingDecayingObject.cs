using UnityEngine;

/// <summary>
/// Flies toward Aim at Speed and destroys itself once within 0.1 units.
/// </summary>
public class MovingDecayingObject : MonoBehaviour
{
	public float Speed = 0;
	public Vector3 Aim;

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 Dir = (Aim - transform.position).normalized;
		transform.rotation = Quaternion.FromToRotation(Vector3.up,Dir);
		// The step stops at Aim, so a high Speed cannot carry the object past it.
		transform.position += Dir * Mathf.Clamp(Speed * Time.deltaTime, 0, Vector3.Distance(Aim, transform.position));

		if (Vector3.Distance(Aim, transform.position) < 0.1f)
		{
			Destroy(this.gameObject);
		}
	}
}
