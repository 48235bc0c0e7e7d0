/*
 * Each test builds objects the way the scene would, registers them through AddComponent, and
 * drives them with PlayerLoop.Run, which steps fixed frames of 1/64 s. The checks cover
 * velocities, positions, UI text, the static scores and SceneManager.requestedScene. All of this
 * engine and game state is static, so the constructor clears it before each test and the tests run
 * one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Equal to PlayerLoop's frame length, so Run (frame) rounds to exactly one frame.
	/// </summary>
	const float frame = 1f / 64;

	// Each test begins from a fresh scene, with game time running and no goals.
	public GameTests ()
	{
		// LoadScene clears PlayerLoop, which drops the previous test's scripts, bodies and
		// coroutines. It also leaves "Test" as the requested scene, which the timer test checks
		// before two minutes pass.
		SceneManager.LoadScene ("Test");
		Time.timeScale = 1;
		GoalCheck.scoreA = 0;
		GoalCheck.scoreB = 0;
	}

	/// <summary>
	/// New scripts wait in PlayerLoop's fresh list, so they get Awake and Start only on the next
	/// frame.
	/// </summary>
	static T Make<T> (float x = 0, float y = 0, float z = 0) where T : Component, new ()
	{
		GameObject gameObject = new GameObject ();
		gameObject.transform.position = new Vector3 (x, y, z);
		return gameObject.AddComponent<T> ();
	}

	// The enemy and the ball at (0, 5, 0), wired as in GameScene.
	static EnemyBallController Enemy (float x, float z)
	{
		// The Rigidbody and the controller share one GameObject, so GetComponent<Rigidbody> on the
		// controller returns the body being checked. The tests expect the first frame to replace
		// this AIVelocity of 1: it becomes 6 on hard and stays 1 on easy.
		EnemyBallController enemy = Make<Rigidbody> (x, 5.32f, z).gameObject.AddComponent<EnemyBallController> ();
		enemy.Enemy = enemy.gameObject;
		enemy.SoccerBall = Make<Rigidbody> (0, 5, 0).gameObject;
		enemy.AIVelocity = 1;
		return enemy;
	}

	[Fact]
	public void ButtonsSetTheTeamNamesAndDifficultyAndStartTheMatch ()
	{
		// These 300 draws sample the generated names, so the Contains checks below can test that a
		// random pick comes from the same pool.
		var names = Enumerable.Range (0, 300).Select (i => UsernameDifficulty.DecideTeamName ()).ToList ();
		UsernameDifficulty screen = Make<UsernameDifficulty> ();
		screen.TeamNameField = Make<InputField> ();
		screen.TeamNameField.text = "Red Lions";
		screen.EasyButtonPressed ();
		Assert.Equal ("GameScene", SceneManager.requestedScene);
		Assert.Equal ("Red Lions", UsernameDifficulty.TeamName);
		Assert.Equal (1, UsernameDifficulty.difficulty);
		Assert.Contains (UsernameDifficulty.EnemyTeamName, names);

		// Resets requestedScene, so the assert below sees a new request. The screen is called
		// directly, so clearing the loop doesn't affect it.
		SceneManager.LoadScene ("UsernameNotSet");
		// A name that is only whitespace is expected to be replaced by a generated one.
		screen.TeamNameField.text = " \t";
		screen.HardButtonPressed ();
		Assert.Equal ("GameScene", SceneManager.requestedScene);
		Assert.Equal (2, UsernameDifficulty.difficulty);
		Assert.Contains (UsernameDifficulty.TeamName, names);
		Assert.Contains (UsernameDifficulty.EnemyTeamName, names);
	}

	[Fact]
	public void TiltPastTheDeadZoneSteersThePlayer ()
	{
		Rigidbody body = Make<Rigidbody> ();
		body.gameObject.AddComponent<PlayerMovement> ().speed = 2;
		// A tilt of 0.09 on both axes is expected to leave the body still; 0.5 and -0.3 are
		// expected to give (-2, 0, -2) at speed 2.
		Input.acceleration = new Vector3 (0.09f, -0.09f, 0);
		PlayerLoop.Run (frame);
		Assert.Equal (0, body.velocity.magnitude);
		Input.acceleration = new Vector3 (0.5f, -0.3f, 0);
		PlayerLoop.Run (frame);
		Assert.Equal (new Vector3 (-2, 0, -2), body.velocity);
	}

	[Fact]
	public void CameraKeepsItsStartingOffsetToThePlayer ()
	{
		Rigidbody player = Make<Rigidbody> (-5, 5.5f, 0);
		CameraControl camera = Make<CameraControl> (-15, 12, 0);
		camera.player = player.gameObject;
		// In one frame of 1/64 s this moves the player by (1, 0, 0.5), to (-4, 5.5, 0.5). The
		// camera is expected to keep its offset of (-10, 6.5, 0), ending at (-14, 12, 0.5).
		player.velocity = new Vector3 (64, 0, 32);
		PlayerLoop.Run (frame);
		Assert.Equal (new Vector3 (-14, 12, 0.5f), camera.transform.position);
	}

	[Fact]
	public void EnemyHeadsBehindTheBallThenAttacksTheGoal ()
	{
		// Hard: the spot behind the ball is (2, 0, 0), seen from the goal at x = -23.
		UsernameDifficulty.difficulty = 2;
		EnemyBallController enemy = Enemy (5, 5);
		PlayerLoop.Run (frame);
		Assert.Equal (6, enemy.AIVelocity);
		// The enemy is at (5, 5.32, 5) and the spot is at (2, 0, 0). Height is ignored, so the
		// direction is (-3, 0, -5), normalized and scaled by 6.
		Vector3 toSpot = new Vector3 (-3, 0, -5);
		toSpot.Normalize ();
		Assert.Equal (toSpot * 6, enemy.GetComponent<Rigidbody> ().velocity);

		// Easy, close behind the ball: the first frame switches to attack, the next pushes goalward.
		SceneManager.LoadScene ("Test");
		UsernameDifficulty.difficulty = 1;
		enemy = Enemy (2, 0.5f);
		PlayerLoop.Run (2 * frame);
		Assert.Equal (1, enemy.AIVelocity);
		Assert.Equal (new Vector3 (-1, 0, 0), enemy.GetComponent<Rigidbody> ().velocity);
	}

	[Theory]
	[InlineData (-5, 10, -0.9f)]
	[InlineData (-5, -10, 0.9f)]
	[InlineData (5, 10, 0)]
	public void EnemyTouchingTheBallFromTheWrongSideSidestepsTowardTheFarSideline (float x, float z, float push)
	{
		EnemyBallController enemy = Enemy (x, z);
		// SendMessage finds OnCollisionEnter by reflection even if it is private, and calls it
		// before the script has had a frame.
		enemy.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = enemy.SoccerBall });
		Assert.Equal (new Vector3 (0, 0, push), enemy.GetComponent<Rigidbody> ().velocity);
	}

	[Fact]
	public void GoalCountsForTheRightTeamResetsTheFieldAndPausesTheGame ()
	{
		UsernameDifficulty.TeamName = "Red Lions";
		UsernameDifficulty.EnemyTeamName = "Bold Errors";
		GoalCheck goals = Make<GoalCheck> ();
		goals.TeamAName = Make<Text> ();
		goals.TeamBName = Make<Text> ();
		goals.scoreAText = Make<Text> ();
		goals.scoreBText = Make<Text> ();
		// The test expects neither the first ball spot (24, 1, 4) nor (24, 3, 0) to score.
		Rigidbody player = Make<Rigidbody> (20, 5.32f, 1);
		Rigidbody ball = Make<Rigidbody> (24, 1, 4);
		goals.playerA = player.gameObject;
		goals.playerB = Make<Rigidbody> ().gameObject;
		goals.ball = ball.gameObject;
		PlayerLoop.Run (frame);
		Assert.Equal ("Red Lions", goals.TeamAName.text);
		Assert.Equal ("Bold Errors", goals.TeamBName.text);
		ball.transform.position = new Vector3 (24, 3, 0);
		PlayerLoop.Run (frame);
		Assert.Equal (0, GoalCheck.scoreA + GoalCheck.scoreB);

		// Both bodies get a velocity so the reset after the goal can be seen to stop them.
		player.velocity = ball.velocity = new Vector3 (1, 0, 0);
		ball.transform.position = new Vector3 (24, 1, 0);
		PlayerLoop.Run (frame);
		Assert.Equal ("1", goals.scoreAText.text);
		Assert.Equal (0, GoalCheck.scoreB);
		Assert.Equal (new Vector3 (-5, 5.32f, 0), player.position);
		Assert.Equal (new Vector3 (5, 5.32f, 0), goals.playerB.transform.position);
		Assert.Equal (new Vector3 (0, 5, 0), ball.position);
		Assert.Equal (0, player.velocity.magnitude + ball.velocity.magnitude);
		Assert.Equal (0, Time.timeScale);
		// Game time stops while timeScale is 0, so a WaitForSeconds in PlayerLoop could not end
		// the pause. The expected resume, between 1.5 s and 1.7 s later, must be timed some other
		// way; realtimeSinceStartup keeps advancing every frame.
		PlayerLoop.Run (1.5f);
		Assert.Equal (0, Time.timeScale);
		PlayerLoop.Run (0.2f);
		Assert.Equal (1, Time.timeScale);

		ball.transform.position = new Vector3 (-24, 1, 0);
		PlayerLoop.Run (frame);
		Assert.Equal ("1", goals.scoreBText.text);
		Assert.Equal (1, GoalCheck.scoreA);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsAndEndsTheMatchAtTwo ()
	{
		Timer timer = Make<Timer> ();
		timer.timerText = Make<Text> ();
		// 9 s is 576 frames. The clock then reads 61 s, then 119 s (still no request), and reaches
		// 2:00 at 120 s.
		PlayerLoop.Run (9);
		Assert.Equal ("0:09", timer.timerText.text);
		PlayerLoop.Run (52);
		Assert.Equal ("1:01", timer.timerText.text);
		PlayerLoop.Run (58);
		Assert.Equal ("Test", SceneManager.requestedScene);
		PlayerLoop.Run (1);
		Assert.Equal ("2:00", timer.timerText.text);
		Assert.Equal ("FinalScore", SceneManager.requestedScene);
	}

	[Fact]
	public void FinalScoreShowsTheResultAndItsButtonStartsAgain ()
	{
		// The scores are set before FinalScore's first frame reads them. resetGame is expected to
		// zero them again.
		GoalCheck.scoreA = 3;
		GoalCheck.scoreB = 1;
		UsernameDifficulty.TeamName = "Red Lions";
		UsernameDifficulty.EnemyTeamName = "Bold Errors";
		FinalScore screen = Make<FinalScore> ();
		screen.ScoreA = Make<Text> ();
		screen.ScoreB = Make<Text> ();
		screen.TeamAName = Make<Text> ();
		screen.TeamBName = Make<Text> ();
		PlayerLoop.Run (frame);
		Assert.Equal ("Red Lions 3 : 1 Bold Errors", screen.TeamAName.text + " " + screen.ScoreA.text + " : " + screen.ScoreB.text + " " + screen.TeamBName.text);
		screen.resetGame ();
		Assert.Equal ("UsernameNotSet", SceneManager.requestedScene);
		Assert.Equal (0, GoalCheck.scoreA + GoalCheck.scoreB);
	}
}
