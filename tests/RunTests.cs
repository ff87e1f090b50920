/*
 * Tests of a run: speed and jumps, wall climbing, the held boost and its bar, tiles spawned ahead
 * and removed behind, crates, pickups, the HUD and the camera. The seed given to Game.Run or
 * Game.Boost fixes the level, so positions such as the wall at x 78.5 repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static Transform Camera => Object.FindObjectOfType<CameraController>().transform;

    [Fact]
    public void PlayerRunsSpeedsUpAndJumps()
    {
        var player = Game.Run();
        var start = player.transform.position;
        Host.Run("wait 1");
        // Speed is about 8 units per second, and the player stays on the ground at height 1.
        Assert.InRange(player.transform.position.x - start.x, 7.5, 8.5);
        Assert.Equal(1, player.transform.position.y, 2);
        // Setting the time just under 10 s makes the next frame cross 10, and speed becomes 8.8.
        player.timeSpentAlive = 9.99f;
        Host.Run("wait 0.02");
        Assert.Equal(8.8f, player.moveSpeed, 3);
        Host.Run("touch left 1");
        Host.Run("wait 0.12");
        // The height 0.12 s after a short touch is kept so a longer hold can be shown to jump
        // higher.
        var cut = player.transform.position.y;
        Host.Run("wait 0.5");
        Assert.Equal(1, player.transform.position.y, 2);
        Host.Run("touch left 7");
        Assert.True(player.transform.position.y > cut + 0.3f);
        Host.Run("wait 0.5");
        // A second touch in the air lifts the player above 2.
        Host.Run("touch left 5");
        Host.Run("touch left 5");
        var doubled = player.transform.position.y;
        Assert.True(doubled > 2);
        // A touch after that gives no lift, so the player falls below the height reached.
        Host.Run("touch left 10");
        Assert.True(player.transform.position.y < doubled - 0.5f);
    }

    [Fact]
    public void PlayerClimbsAWallAndCarriesOnAbove()
    {
        // With seed 9 and the start boost, the player is climbing the wall at x 78.5 by 3.5 s
        // while the camera stays more than 4 above. By 8 s the player is on top at y 40 and
        // running on past x 82.
        Game.Boost(9);
        var player = Game.Player;
        Host.Run("wait 3.5");
        Assert.True(player.goingUp);
        Assert.Equal(78.5f, player.transform.position.x, 1);
        Assert.True(Camera.position.y > player.transform.position.y + 4);
        Host.Run("wait 4.5");
        Assert.False(player.goingUp);
        Assert.Equal(40, player.transform.position.y, 1);
        Assert.True(player.transform.position.x > 82);
    }

    [Fact]
    public void HoldingRightBoostsUntilALiftEndsIt()
    {
        var player = Game.Run();
        var x = player.transform.position.x;
        // Holding right plays the boost sound and raises the music pitch to 1.2. Releasing sets
        // the pitch back to 1.0 and movement back to moveSpeed, after more than 20 units covered
        // and part of the bar of 4 spent.
        var screen = Game.Lines(Host.Run("touch right 40"));
        Assert.Contains(screen, l => l.StartsWith("heard Sounds: Boost"));
        Assert.Contains("heard Music: pitch 1.2", screen);
        Assert.True(player.superSpeedObj.activeInHierarchy && PlayerController.boosting);
        Assert.True(player.transform.position.x - x > 20);
        Assert.True(player.curBoost < 4);
        Assert.Equal(player.moveSpeed, player.movement);
        Assert.Contains("heard Music: pitch 1.0", screen);
        // The effect and the boosting flag clear 1.1 s after release.
        Host.Run("wait 1.1");
        Assert.False(player.superSpeedObj.activeInHierarchy || PlayerController.boosting);
    }

    [Fact]
    public void BoostEndsWhenTheBarRunsEmptyAndNeedsABar()
    {
        var player = Game.Run();
        // A bar of 0.1 runs empty during the hold and ends the boost; with the bar at 0, holding
        // gives no boost at all.
        player.curBoost = 0.1f;
        Host.Run("touch right 70");
        Assert.False(PlayerController.boosting);
        player.curBoost = 0;
        Assert.DoesNotContain(Game.Lines(Host.Run("touch right 5")), l => l.StartsWith("heard Sounds: Boost"));
        Assert.False(PlayerController.boosting);
    }

    [Fact]
    public void TilesKeepComingAheadAndGoAwayBehind()
    {
        // With seed 8, a start boost and five long boosts, the player passes x 300 above y 39. By
        // then the first tile has been destroyed, fewer than six tiles remain, the oldest is less
        // than 100 behind, and the last floor is ahead with two obstacles.
        Game.Boost(8);
        var player = Game.Player;
        var tiles = Object.FindObjectOfType<TileManager>();
        var first = tiles.spawnedTiles[0];
        Host.Run("wait 3");
        for (int i = 0; i < 5; i++)
        {
            Host.Run("touch right 100");
        }
        Assert.True(player && !first);
        Assert.True(player.transform.position.x > 300 && player.transform.position.y > 39);
        Assert.True(tiles.spawnedTiles.Count < 6 && tiles.spawnedTiles[0].transform.position.x > player.transform.position.x - 100);
        var ahead = tiles.spawnedTiles.Last(t => t.name == "Floor(Clone)");
        Assert.True(ahead.transform.position.x > player.transform.position.x);
        Assert.Equal(2, ahead.transform.GetComponentsInChildren<Obstacle>().Length);
    }

    [Fact]
    public void BoostBreaksCratesAndAHitWithoutItKills()
    {
        Game.Boost();
        // Under the start boost the first tile's two crates break within 1.2 s, become physics
        // bodies and are gone 0.5 s later, and the player lives.
        var pieces = Object.FindObjectOfType<TileManager>().spawnedTiles[0].transform.GetComponentsInChildren<Obstacle>();
        Assert.Equal(2, pieces.Length);
        Assert.Contains(Game.Lines(Host.Run("wait 1.2")), l => l.StartsWith("heard Sounds: Break"));
        Assert.All(pieces, p => Assert.True(p.broken && !p.GetComponent<Rigidbody>().isKinematic));
        Host.Run("wait 0.5");
        Assert.All(pieces, p => Assert.False(p));
        Assert.False(Game.Player.dead);
        // Without the boost the same seed kills the player at those crates, with health at 0 or
        // below.
        var player = Game.Run();
        Host.Run("wait 4");
        Assert.True(player.dead && player.health <= 0);
    }

    [Fact]
    public void PickupsEarnScoreCoinsAndBoost()
    {
        var player = Game.Run();
        // Each pickup on the first tile, collected within two seconds, adds 1 to the bar (from 4),
        // to score, to coins and to best score.
        var pickups = Object.FindObjectOfType<TileManager>().spawnedTiles[0].transform.GetComponentsInChildren<Pickup>();
        Assert.NotEmpty(pickups);
        var heard = Game.Lines(Host.Run("wait 2"));
        Assert.All(pickups, p => Assert.False(p));
        Assert.Equal(pickups.Length, heard.Count(l => l.StartsWith("heard Sounds: Pickup")));
        Assert.Equal(4 + pickups.Length, player.curBoost);
        Assert.Equal(pickups.Length, Score.score);
        Assert.Equal(pickups.Length, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(pickups.Length, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void AFifthOfThePickupsVanishAtStart()
    {
        Game.Begin();
        var floor = Object.FindObjectOfType<TileManager>().groundTiles[0];
        // A hundred extra copies of a floor are placed far below, and one frame later about a
        // fifth of their pickups are gone, hence the 210 to 270 range.
        var floors = Enumerable.Range(0, 100).Select(i => Object.Instantiate(floor, new Vector3(0, -10 * i - 50, 0), Quaternion.identity)).ToList();
        Host.Run("wait 0.02");
        Assert.InRange(floors.Sum(f => f.transform.GetComponentsInChildren<Pickup>().Length), 210, 270);
    }

    [Fact]
    public void HudShowsScoreCoinsAndTheBarWhileNotFullAndCameraFollows()
    {
        var player = Game.Run();
        var screen = Game.Lines(Host.Run("wait 0.5"));
        // The HUD shows score and coins, and the bar stays hidden while it is full.
        Assert.Contains("box: Score: 0", screen);
        Assert.Contains("box: Coins: 0", screen);
        Assert.DoesNotContain("BarFill", screen);
        // The camera keeps the player 0 to 1.5 units ahead and sits 3 above.
        Assert.InRange(player.transform.position.x - Camera.position.x, 0, 1.5);
        Assert.Equal(player.transform.position.y + 3, Camera.position.y, 0);
        screen = Game.Lines(Host.Run("touch right 10"));
        // Once boosting has spent some of the bar, the bar is drawn as back, fill and over, in
        // that order.
        Assert.Equal(new[] { "BarBack", "BarFill", "BarOver" }, screen.Where(l => l.StartsWith("Bar")));
    }
}
