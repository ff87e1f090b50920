/*
 * Tests of the main menu: the name prompt and the fade-in, the countdown before a run, tapping Go
 * for the start boost, the shop camera and buying hats with coins, and Quit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void NameIsAskedOnceAndNeedsThreeLetters()
    {
        Assert.Contains("Name", Game.Lines(Game.Begin(name: null)));
        // Alpha goes from 1 to 0 over one second, so it is about 0.5 halfway.
        Assert.Equal(1, Fade.alphaVal);
        Host.Run("wait 0.5");
        Assert.InRange(Fade.alphaVal, 0.45, 0.55);
        Host.Run("wait 0.55");
        Assert.Equal(0, Fade.alphaVal);
        // Two letters are refused, so Name stays empty; adding "ex" makes "Alex", which is
        // accepted.
        Host.Run("type Al");
        Assert.Contains("Name", Game.Lines(Host.Run("click Accept")));
        Assert.Equal("", PlayerPrefs.GetString("Name"));
        Host.Run("type ex");
        var menu = Game.Lines(Host.Run("click Accept"));
        Assert.Equal("Alex", PlayerPrefs.GetString("Name"));
        Assert.Equal(new[] { "Play", "Shop", "Quit" }, menu.Where(l => l == "Play" || l == "Shop" || l == "Quit"));
        Assert.DoesNotContain("Name", menu);
        // A restart reuses the same prefs file, so the stored name skips the prompt.
        Assert.DoesNotContain("Name", Game.Lines(Host.Start()));
    }

    [Fact]
    public void PlayCountsDownThenStartsTheRun()
    {
        Game.Begin();
        // The countdown shows Super, then Run and Go half a second apart, and the player stays
        // disabled until 1.8 s.
        var screen = Host.Run("click Play");
        Assert.Contains("Super", Game.Lines(screen));
        Assert.Contains("heard Music: Go", Game.Lines(screen));
        Assert.Contains("heard Model: Run", Game.Lines(screen));
        Assert.Contains("Run", Game.Lines(Host.Run("wait 0.5")));
        Assert.Contains("Go", Game.Lines(Host.Run("wait 0.5")));
        var player = Game.Player;
        Assert.False(player.enabled);
        Assert.Contains("heard Music: Play Music", Game.Lines(Host.Run("wait 0.8")));
        var camera = Object.FindObjectOfType<MainMenu>();
        // When the countdown ends, MainMenu hands over to CameraController and HUD on the same
        // object.
        Assert.True(player.enabled && camera.GetComponent<CameraController>().enabled && camera.GetComponent<HUD>().enabled && !camera.enabled);
        Host.Run("wait 1");
        // The player covers about 8 units per second.
        Assert.InRange(player.transform.position.x, 7, 9);
    }

    [Fact]
    public void TapWhileGoShowsGivesTheStartBoost()
    {
        var screen = Game.Boost();
        var player = Game.Player;
        Assert.Contains(Game.Lines(screen), l => l.StartsWith("heard Sounds: Boost"));
        Assert.True(player.enabled && PlayerController.boosting);
        // The start boost adds 20 to movement for three seconds, and the boosting flag clears a
        // second after that.
        Assert.Equal(player.moveSpeed + 20, player.movement);
        Host.Run("wait 3");
        Assert.Equal(player.moveSpeed, player.movement);
        Host.Run("wait 1");
        Assert.False(PlayerController.boosting);
    }

    [Fact]
    public void ShopPicksBuysAndKeepsHats()
    {
        Game.Begin();
        Host.Run("click Shop");
        Host.Run("wait 1.1");
        var menu = Object.FindObjectOfType<MainMenu>();
        // Shop moves the camera to (-2, 3.5, 0), turned -90 degrees about y.
        Assert.Equal(new Vector3(-2, 3.5f, 0), menu.transform.position);
        Assert.Equal(-90, menu.transform.rotation.eulerAngles.y);
        Host.Run("click Right");
        Host.Run("click Right");
        Host.Run("click Right");
        Assert.Equal(new[] { false, false, true }, menu.accessories.Select(a => a.activeInHierarchy));
        // The hat costs 25: with no coins nothing is bought, and with 30, 5 are left.
        Host.Run("click Buy: 25");
        Assert.False(menu.ownedAccessories[2]);
        PlayerPrefs.SetInt("Coins", 30);
        Host.Run("click Buy: 25");
        Assert.True(menu.ownedAccessories[2]);
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        Host.Run("wait 1.1");
        Assert.Equal(new Vector3(0, 8, -10), menu.transform.position);
        Host.Start();
        // A restart reads owned hats back from prefs, and the first hat is owned without buying.
        Assert.Equal(new[] { true, false, true }, Object.FindObjectOfType<MainMenu>().ownedAccessories);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Game.Begin();
        Assert.Contains("heard quit", Game.Lines(Host.Run("click Quit")));
        // Quit is both heard and recorded in Engine.quit.
        Assert.True(Engine.quit);
    }
}
