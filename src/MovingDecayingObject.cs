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
		// A high Speed with a large frame time can step past Aim by more than 0.1, leaving the
		// object to bounce around it.
		transform.position += Dir * Speed * Time.deltaTime;

		if (Vector3.Distance(Aim, transform.position) < 0.1f)
		{
			Destroy(this.gameObject);
		}
	}
}
