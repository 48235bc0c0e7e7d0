/*
 * Moves the player by device tilt. Each accelerometer axis becomes -1, 0 or 1, with a 0.1 dead
 * zone, and is applied as a velocity change every physics step.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public Rigidbody body;
	public float speed;
	public Rigidbody OtherPlayer;

	private void Start() 
	{
		body = GetComponent<Rigidbody> ();
	}

	void FixedUpdate ()
	{
		float moveHorizontal = -1.0f * Input.acceleration.x;
		float moveVertical = Input.acceleration.y;

		if (moveHorizontal > 0.1f)
			moveHorizontal = 1.0f;
		else if (moveHorizontal < -0.1f)
			moveHorizontal = -1.0f;
		else
			moveHorizontal = 0.0f;

		if (moveVertical > 0.1f)
			moveVertical = 1.0f;
		else if (moveVertical < -0.1f)
			moveVertical = -1.0f;
		else
			moveVertical = 0.0f;

		// Tilt y drives world x and inverted tilt x drives world z.
		Vector3 movement = new Vector3(moveVertical, 0, moveHorizontal);

		body.AddForce(movement * speed, ForceMode.VelocityChange);
		
	}
}
