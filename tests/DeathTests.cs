/*
 * Tests of what follows a death: what is heard and stored when the player dies, the score panel
 * shown a second later and what Retry keeps, how often the ad plays, and sound pitch, music clips
 * and the volume fade. Each test starts a fresh game through Game, drives it with Host.Run
 * commands and reads the returned screen one line at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests
{
    [Fact]
    public void DeathShowsThePanelAndRetryFilesTheBestScore()
    {
        var player = Game.Run();
        // With seed 1 the player dies within these four seconds, which is why the death sound,
        // model and Deaths count can be checked straight after.
        var heard = Game.Lines(Host.Run("wait 4"));
        Assert.True(player.dead);
        Assert.Contains(heard, l => l.StartsWith("heard Sounds: Death"));
        Assert.Contains("heard Model: Death", heard);
        Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
        var panel = Game.Lines(Host.Run("wait 1"));
        // A destroyed Unity object compares as false, so this shows the player object is gone one
        // second after death.
        Assert.False(player);
        var best = PlayerPrefs.GetInt("BestScore");
        Assert.True(best > 0);
        // The HUD also prints lines beginning "box: Score", so skipping to the first bare "box"
        // line lets only the panel's six lines be compared.
        Assert.Equal(new[] { "box", "Score", "box: " + Score.score, "BestScore", "box: " + best, "Retry" }, panel.SkipWhile(l => l != "box").Take(6));
        // Coins are read before Retry so the last assert shows Retry leaves them unchanged.
        var coins = PlayerPrefs.GetInt("Coins");
        var menu = Game.Lines(Host.Run("click Retry"));
        Assert.Contains("heard scene 0 loaded", menu);
        Assert.Contains("Play", menu);
        Assert.DoesNotContain("Name", menu);
        // Retry files the best score under "Highscore " plus the name Game.Begin stored.
        Assert.Equal(best, PlayerPrefs.GetInt("Highscore Alex"));
        Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void TheAdComesOnEveryThirdDeathOnly()
    {
        Game.Begin();
        // Seven seconds covers both the death and the panel, so each of the four loops is one full
        // run ending in Retry.
        var ads = Enumerable.Range(0, 4).Select(i =>
        {
            Host.Run("click Play");
            var shown = Game.Lines(Host.Run("wait 7")).Contains("heard ad shown");
            Host.Run("click Retry");
            return shown;
        }).ToList();
        Assert.Equal(new[] { false, false, true, false }, ads);
        // After four deaths the count is 1, so it restarted from zero when the third death showed
        // the ad.
        Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
    }

    [Fact]
    public void SoundsMusicAndFades()
    {
        Game.Begin();
        var sounds = Object.FindObjectOfType<SoundMaker>();
        // Twenty calls check that the pitch given to each sound stays within 0.8 to 1.2.
        for (int i = 0; i < 20; i++)
        {
            sounds.PlaySound(2);
            Assert.InRange(sounds.GetComponent<AudioSource>().pitch, 0.8f, 1.2f);
        }
        Assert.Equal(20, Engine.heard.Count(l => l.StartsWith("Sounds: Break")));
        var music = Object.FindObjectOfType<MusicManager>();
        music.PlaySound();
        Assert.Equal("Go", music.GetComponent<AudioSource>().clip.name);
        music.Change();
        Assert.Equal("Play Music", music.GetComponent<AudioSource>().clip.name);
        AudioListener.volume = 1;
        // Volume fades from 1 to 0.2 over one second: halfway, 1 - 0.8 × 0.5 = 0.6, hence the
        // range 0.55 to 0.65, and after 1.05 s it rests at exactly 0.2.
        music.StartCoroutine(Fade.FadeAudio(0.2f, 1));
        Host.Run("wait 0.5");
        Assert.InRange(AudioListener.volume, 0.55f, 0.65f);
        Host.Run("wait 0.55");
        Assert.Equal(0.2f, AudioListener.volume);
    }
}
