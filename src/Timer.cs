/*
 * Counts elapsed match time upward each second, shows it as m:ss, and loads the FinalScore scene
 * at two minutes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{


	public Text timerText;

	private int minutes;
	private int seconds;


	private void Start(){
		startGame ();
	}


	public void startGame()
	{
		StartCoroutine( StartCountdown(10));
	}

	public IEnumerator StartCountdown(float countdownValue = 10)
	{
		while (true)
		{
			yield return new WaitForSeconds (1);

			seconds ++;

			if (seconds == 60) {
				minutes++;
				seconds = 0;
			}

			string timerString = minutes + ":";

			// Pads single digits, so 1 minute 5 seconds shows as 1:05.
			if(seconds<10)
			{
				timerString += 0;
			}

			timerString += seconds;

			timerText.text=timerString;

			if (minutes == 2) {
				SceneManager.LoadScene ("FinalScore"); 
			}

		}
	}



}
