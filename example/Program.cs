// Plays the engine's part for the three scenes: builds each scene's objects as the editor would
// have wired them and runs them through the stand-in's player loop.
// Arguments: [team name] [easy|hard] [tilt x] [tilt y]
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

float Argument (int i)
{
	return args.Length > i ? float.Parse (args[i], CultureInfo.InvariantCulture) : 0;
}

T Make<T> (float x = 0, float y = 0, float z = 0) where T : Component, new ()
{
	GameObject gameObject = new GameObject ();
	gameObject.transform.position = new Vector3 (x, y, z);
	return gameObject.AddComponent<T> ();
}

// UsernameNotSet: the name field and the Easy and Hard buttons.
UsernameDifficulty screen = Make<UsernameDifficulty> ();
screen.TeamNameField = Make<InputField> ();
screen.TeamNameField.text = args.Length > 0 ? args[0] : "";
if (args.Length > 1 && args[1] == "hard")
	screen.HardButtonPressed ();
else
	screen.EasyButtonPressed ();
Console.WriteLine ("UsernameNotSet asks for " + SceneManager.requestedScene + ": " + UsernameDifficulty.TeamName + " v " + UsernameDifficulty.EnemyTeamName);

// GameScene, with the players and the ball at GoalCheck's kick-off spots.
Rigidbody player = Make<Rigidbody> (-5, 5.32f, 0);
Rigidbody enemy = Make<Rigidbody> (5, 5.32f, 0);
Rigidbody ball = Make<Rigidbody> (0, 5, 0);
PlayerMovement movement = player.gameObject.AddComponent<PlayerMovement> ();
movement.speed = 0.1f;
movement.OtherPlayer = enemy;
EnemyBallController enemyControl = enemy.gameObject.AddComponent<EnemyBallController> ();
enemyControl.Enemy = enemy.gameObject;
enemyControl.SoccerBall = ball.gameObject;
enemyControl.AIVelocity = 0.1f;
CameraControl camera = Make<CameraControl> (-15, 12, 0);
camera.player = player.gameObject;
GoalCheck goals = Make<GoalCheck> ();
goals.ball = ball.gameObject;
goals.playerA = player.gameObject;
goals.playerB = enemy.gameObject;
goals.TeamAName = Make<Text> ();
goals.TeamBName = Make<Text> ();
goals.scoreAText = Make<Text> ();
goals.scoreBText = Make<Text> ();
Timer timer = Make<Timer> ();
timer.timerText = Make<Text> ();
Input.acceleration = new Vector3 (Argument (2), Argument (3), 0);
PlayerLoop.Run (1);
Console.WriteLine ("After 1 s: player " + player.position + ", camera " + camera.transform.position + ", enemy " + enemy.position);

// A shot low into the goal mouth at x = 23.
ball.transform.position = new Vector3 (22.5f, 1, 0);
ball.velocity = new Vector3 (8, 0, 0);
while (GoalCheck.scoreA == 0)
	PlayerLoop.Run (1f / 64);
Console.WriteLine ("Goal: " + goals.TeamAName.text + " " + goals.scoreAText.text + " : " + GoalCheck.scoreB + " " + goals.TeamBName.text + ", timeScale " + Time.timeScale);
PlayerLoop.Run (2);
Console.WriteLine ("2 s later: clock " + timer.timerText.text + ", timeScale " + Time.timeScale);

// FinalScore, once the Timer asks for it.
while (SceneManager.requestedScene != "FinalScore")
	PlayerLoop.Run (1);
FinalScore final = Make<FinalScore> ();
final.ScoreA = Make<Text> ();
final.ScoreB = Make<Text> ();
final.TeamAName = Make<Text> ();
final.TeamBName = Make<Text> ();
PlayerLoop.Run (1f / 64);
Console.WriteLine ("FinalScore at " + timer.timerText.text + ": " + final.TeamAName.text + " " + final.ScoreA.text + " : " + final.ScoreB.text + " " + final.TeamBName.text);
final.resetGame ();
Console.WriteLine ("The button asks for " + SceneManager.requestedScene + " with " + GoalCheck.scoreA + " : " + GoalCheck.scoreB);
