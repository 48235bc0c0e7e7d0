/*
 * Stores the typed team name and the difficulty (1 easy, 2 hard) in static fields and loads the
 * game scene. It also fills in random team names from a fixed list. A blank name is replaced, and
 * the enemy name is redrawn once on a clash, so a clash can still remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UsernameDifficulty : MonoBehaviour
{

	public InputField TeamNameField;
	public static string TeamName = "";
	public static string EnemyTeamName = "";
	public static int difficulty = 0;

	public void EasyButtonPressed()
	{
		TeamName = TeamNameField.text;
		difficulty = 1;
		SceneManager.LoadScene("GameScene");

		// These assignments still run before the switch because LoadScene completes later, so
		// GoalCheck.Awake sees the names.
		if (TeamName.Trim ().Equals ("" ) ) {
			TeamName = DecideTeamName ();
		}
		EnemyTeamName = DecideTeamName ();
		if (TeamName.Equals (EnemyTeamName)) {
			EnemyTeamName = DecideTeamName ();
		}
	}

	public void HardButtonPressed()
	{
		TeamName = TeamNameField.text;
		difficulty = 2;
		SceneManager.LoadScene("GameScene");

		if (TeamName.Trim ().Equals ("" ) ) {
			TeamName = DecideTeamName ();
		}
		EnemyTeamName = DecideTeamName ();
		if (TeamName.Equals (EnemyTeamName)) {
			EnemyTeamName = DecideTeamName ();
		}
	}

	public static string DecideTeamName(){
		string[] TeamNames = { "Nose Stingers",
			"Cunning Criminals",
			"Forged Defenders",
			"Priviledged Horns",
			"Abandoned Golds",
			"Manufactured Tippers",
			"Ritualistic Failures",
			"Rioting Tearers",
			"Armed Kickers",
			"Bold Errors",
			"Dutiful Snarlers",
			"Curling Loggers",
			"Locked Rebels",
			"Literate Cheaters",
			"Running Masterminds",
			"Frauding Presenters" };

		// With int arguments Random.Range excludes the upper bound, so each of the 16 names can be
		// drawn.
		return TeamNames [Random.Range (0, TeamNames.Length)];
	}

}
