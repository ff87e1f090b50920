/*
 * Checks that the table keeps each name's highest score under "Highscore <name>": 3 after 5 leaves
 * 5, 8 replaces it, and another name keeps its own 2.
 */
using UnityEngine;
using Xunit;

public class HighscoresTests
{
    [Fact]
    public void EachNameKeepsItsHighestScore()
    {
        Game.Begin();
        var table = Object.FindObjectOfType<Highscores>();
        table.AddNewHighScore("Alex", 5);
        table.AddNewHighScore("Alex", 3);
        table.AddNewHighScore("Bo", 2);
        Assert.Equal(5, PlayerPrefs.GetInt("Highscore Alex"));
        table.AddNewHighScore("Alex", 8);
        Assert.Equal(8, PlayerPrefs.GetInt("Highscore Alex"));
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore Bo"));
    }
}
