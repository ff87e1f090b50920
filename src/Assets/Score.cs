/*
 * Tracks the current run's score and keeps the coin total and best score in PlayerPrefs.
 */
using UnityEngine;

public static class Score {

	public static int score = 0;

	public static void Earn(int i) {
			score += i;
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + i);
			if (score > PlayerPrefs.GetInt ("BestScore")) {
				PlayerPrefs.SetInt ("BestScore", score);
    }
}
}
