/*
 * Saves a score to PlayerPrefs under its name only if above the stored one.
 */
using UnityEngine;

public class Highscores : MonoBehaviour {

	public void AddNewHighScore(string name, int score) {
		if (score > PlayerPrefs.GetInt("Highscore " + name)) {
			PlayerPrefs.SetInt("Highscore " + name, score);
		}
	}
}
