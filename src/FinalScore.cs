/*
 * Shows final scores and team names held in static fields by earlier scenes; resetGame zeroes the
 * scores before loading the UsernameNotSet scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinalScore : MonoBehaviour 
{	

	public Text ScoreA;
	public Text ScoreB;
	public Text TeamAName;
	public Text TeamBName;


	void Start()
	{

		ScoreA.text = GoalCheck.scoreA.ToString ();
		ScoreB.text = GoalCheck.scoreB.ToString ();

		TeamAName.text = UsernameDifficulty.TeamName;
		TeamBName.text = UsernameDifficulty.EnemyTeamName;

	}

	public void resetGame(){
		GoalCheck.scoreA = 0;
		GoalCheck.scoreB = 0;
		SceneManager.LoadScene ("UsernameNotSet");
	}

}
