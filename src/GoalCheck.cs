/*
 * Checks each frame whether the ball is inside either goal box. A goal updates the static scores,
 * resets the players and the ball, and freezes time for 1.6 real seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoalCheck : MonoBehaviour 
{
	public GameObject ball;
	/// <summary>
	/// Static, so the counts survive loading the FinalScore scene, and FinalScore.resetGame zeroes
	/// them.
	/// </summary>
	public static int scoreA = 0;
	public static int scoreB = 0;
	public GameObject playerA;
	public GameObject playerB;
	public Text TeamAName;
	public Text TeamBName;
	public Text scoreAText;
	public Text scoreBText;

	public void Awake()
	{
		TeamAName.text = UsernameDifficulty.TeamName;
		TeamBName.text = UsernameDifficulty.EnemyTeamName;
	}

	public IEnumerator GamePauser()
	{
		// With timeScale 0, physics and scaled waits stop, so the end is timed in real seconds and
		// the loop yields every frame.
		Time.timeScale = 0;
		var pauseEndTime = Time.realtimeSinceStartup + 1.6f;
		while (Time.realtimeSinceStartup < pauseEndTime) 	{
			yield return 0;
		}
		Time.timeScale = 1;
	}
		
	private void LateUpdate()
	{
		float ball_x = ball.transform.position.x;
		float ball_y = ball.transform.position.y;
		float ball_z = ball.transform.position.z;
		// A ball with x from 23 to 25, y below 2.47 and z within ±3.6 scores for A; the mirrored
		// box at negative x scores for B.
		if (ball_x > 23.0f && ball_x < 25.0f && ball_y < 2.47 && ball_z < 3.6 && ball_z > -3.6) 
		{
			scoreA++;
			scoreAText.text = scoreA.ToString();

			resetScene();
		}
		if (ball_x < -23.0f && ball_x > -25.0f && ball_y < 2.47 && ball_z < 3.6 && ball_z > -3.6) 
		{
			scoreB++;
			scoreBText.text = scoreB.ToString ();

			resetScene();
		}
	}
		
	private void resetScene()
	{
		playerA.transform.position = new Vector3(-5.0f, 5.32f, 0.0f);
		playerB.transform.position = 	new Vector3(5.0f, 5.32f, 0.0f);
		Rigidbody RigidbodyA = playerA.GetComponent<Rigidbody>();
		RigidbodyA.isKinematic = true;
		RigidbodyA.isKinematic = false;
		Rigidbody RigidbodyB = playerB.GetComponent<Rigidbody>();
		RigidbodyB.isKinematic = true;
		RigidbodyB.isKinematic = false;
		ball.transform.position = 	new Vector3(0.0f, 5.0f, 0.0f);
		Rigidbody RigidbodyBall = ball.GetComponent<Rigidbody>();
		RigidbodyBall.isKinematic = true;
		RigidbodyBall.isKinematic = false;

		StartCoroutine(GamePauser());
	}
}
