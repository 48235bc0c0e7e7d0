/*
 * Drives an AI opponent that steers to a point behind the ball on the line to the goal at x = -23,
 * then pushes toward that goal once close to that point. Touching the ball or straying ends the
 * push. A touch made while nearer that goal than the ball triggers a sideways dodge. A coroutine
 * from Start nudges a stalled enemy toward the origin.
 */
using UnityEngine;
using System.Collections;

public class EnemyBallController : MonoBehaviour 
{
    public GameObject Enemy;
	public GameObject SoccerBall;
	private const float EnemyGoalX = -23.0f;
	private const float EnemyGoalZ = 0;
	public float AIVelocity;
	private bool attackMode;

	void Start()
	{
		// Hard difficulty (2, set in UsernameDifficulty) adds 5 to the force scale set on the
		// component.
		if (UsernameDifficulty.difficulty == 2) {
			AIVelocity += 5f;
			Debug.Log (AIVelocity);
		}

		StartCoroutine (NotMoving ());
	}

	void FixedUpdate ()
	{
		Vector3 EnemyPosition = Enemy.GetComponent<Rigidbody> ().position;
		Vector3 BallPosition = SoccerBall.GetComponent<Rigidbody> ().position;
		Vector3 DirectionToEnemyGoal = new Vector3 (0, 0, 0);

		DirectionToEnemyGoal.x = EnemyGoalX - BallPosition.x;
		DirectionToEnemyGoal.z = EnemyGoalZ - BallPosition.z;
		DirectionToEnemyGoal.Normalize ();

		// For example, a ball at x = 0, z = 0 gives a goal direction of (-1,0,0), so the point is
		// (2,0,0).
		Vector3 PointBehindBall = BallPosition - 2 * DirectionToEnemyGoal;
		PointBehindBall.y = 0;
		Vector3 DirectionToPoint = new Vector3 (0, 0, 0);

		DirectionToPoint.x = PointBehindBall.x - EnemyPosition.x;
		DirectionToPoint.z = PointBehindBall.z - EnemyPosition.z;

		float distFromPoint = DirectionToPoint.magnitude;
		DirectionToPoint.Normalize ();

		// Attack begins under 0.9 and ends only beyond 2, so small drift while pushing keeps
		// attacking.
		if (distFromPoint > 2) {
			attackMode = false;
		}


		if (attackMode) {
			Enemy.GetComponent<Rigidbody> ().AddForce (DirectionToEnemyGoal * AIVelocity, ForceMode.Impulse);
		} else {
			if (distFromPoint < 0.9f) {
				attackMode = true;
			} else {

			   // A point outside the ±23.7 by ±13.7 area makes the enemy chase the ball directly
			   // with a weak velocity change.
			   if (PointBehindBall.x > -23.7 && PointBehindBall.x < 23.7 && PointBehindBall.z > -13.7 && PointBehindBall.z < 13.7) {
					Enemy.GetComponent<Rigidbody> ().AddForce (DirectionToPoint * AIVelocity, ForceMode.Impulse);
				   } else {
					Vector3 AdjustedFollowDir = new Vector3 (0, 0, 0);
					AdjustedFollowDir.x = BallPosition.x - EnemyPosition.x;
					AdjustedFollowDir.z = BallPosition.z - EnemyPosition.z;
					AdjustedFollowDir.Normalize ();
					Enemy.GetComponent<Rigidbody> ().AddForce (AdjustedFollowDir * AIVelocity * 0.05f, ForceMode.VelocityChange);
                  }
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject == SoccerBall) {
			attackMode = false;

			Vector3 EnemyGoalVector = new Vector3 (EnemyGoalX, 0, EnemyGoalZ);
			float ballDistFromGoal = (EnemyGoalVector - SoccerBall.GetComponent<Rigidbody> ().position).magnitude;
			float enemyDistFromGoal = (EnemyGoalVector - Enemy.GetComponent<Rigidbody> ().position).magnitude;

			// The enemy is more than 0.5 nearer the goal than the ball, so it sidesteps along z,
			// away from the nearer of the z = ±13.7 edges.
			if (enemyDistFromGoal + 0.5f < ballDistFromGoal) {
				float distFromTop = 13.7f - Enemy.GetComponent<Rigidbody> ().position.z;
				float distFromBottom = 27.4f - distFromTop;

				if (distFromTop < distFromBottom) {
					StartCoroutine (PushRight ());
				} else {
					StartCoroutine (PushLeft ());
				}

			}

			}
		}

	IEnumerator PushRight()
	{
		Enemy.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 0, -1) * AIVelocity * .9f, ForceMode.VelocityChange);
		yield return  new WaitForSeconds(0.1f);
	}

	IEnumerator PushLeft()
	{
		Enemy.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 0, 1) * AIVelocity *.9f, ForceMode.VelocityChange);
		yield return  new WaitForSeconds(0.1f);
	}

	IEnumerator NotMoving()
	{
		int count = 0;
		while (true) {
			// Samples every 0.2 s; two slow samples in a row apply a velocity change toward the
			// origin that grows with distance from it.
			if (Enemy.GetComponent<Rigidbody> ().velocity.magnitude < 0.2) {
				count++;
			} else {
				count = 0;
			}

			if (count == 2) {
				count = 0;
				Vector3 BackToCenter = new Vector3 (-1 * Enemy.GetComponent<Rigidbody> ().position.x, 0, -1 * Enemy.GetComponent<Rigidbody> ().position.z);
				Enemy.GetComponent<Rigidbody> ().AddForce (BackToCenter * AIVelocity * .1f, ForceMode.VelocityChange);
			}

			yield return new WaitForSeconds (0.2f);
		}
	}
}
