/*
 * Drives the endless game scene by sending trigger messages to its level creator and game-over
 * trigger. It then checks the game-over scene's score labels, the stored best score, its buttons
 * and the Google Play calls. Zombie positions are compared with named spawn points, and scores are
 * read from both the labels and PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest {

    [Fact]
    public void TheLevelCreatorPoolsZombiesAndRaisesTheStripe() {

        // The level counter starts at 1, so the single increment from reaching the stripe shows as
        // 2.
        LevelCreator.gameLevel = 1;
        // Zombie 2 enters the creator first, so it is pooled first and is then placed at Spawn 1,
        // while Zombie 1 goes to Spawn 2.
        Run("load game", "click Play", "send OnTriggerEnter2D \"Level Creator\" \"Zombie 2\"", "send OnTriggerEnter2D \"Level Creator\" \"Zombie 1\"");
        Assert.False(Obj("Zombie 2").activeSelf);

        Run("send OnTriggerEnter2D \"Level Creator\" Stripe");
        // The stripe's new position is checked only within ranges, but the bottom border must land
        // exactly at y 10.
        Assert.InRange(Obj("Stripe").transform.position.x, -13, -9);
        Assert.InRange(Obj("Stripe").transform.position.y, 32, 34);
        Assert.Equal(10, Obj("Bottom Border").transform.position.y);
        Assert.True(Obj("Zombie 2").activeSelf);
        Assert.Equal(Obj("Spawn 1").transform.position, Obj("Zombie 2").transform.position);
        Assert.Equal(Obj("Spawn 2").transform.position, Obj("Zombie 1").transform.position);
        Assert.Equal(2, LevelCreator.gameLevel);
    }

    [Fact]
    public void APoolShorterThanTheSpawnPointsFillsTheFirst() {

        // With one pooled zombie and two spawn points, only Spawn 1 receives an enemy.
        Run("load game", "send OnTriggerEnter2D \"Level Creator\" \"Zombie 1\"", "send OnTriggerEnter2D \"Level Creator\" Stripe");

        Assert.True(Obj("Zombie 1").activeSelf);
        Assert.Equal(Obj("Spawn 1").transform.position, Obj("Zombie 1").transform.position);
    }

    [Fact]
    public void AnEnemyAtTheGameOverTriggerEndsTheGame() {

        Run("load game", "send OnTriggerEnter2D \"Game Over Trigger\" \"Zombie 1\"");

        Assert.Equal("gameover", Host.scene);
    }
}

public class GameOverTests : GameTest {

    /// <summary>
    /// Each row gives the stored best, this round's kills and the best expected afterwards, which
    /// is the larger of the two; stored 5 with 3 kills keeps 5, while 8 kills replaces it.
    /// </summary>
    [Theory]
    [InlineData(0, 3, 3)]
    [InlineData(5, 3, 5)]
    [InlineData(5, 8, 8)]
    public void GameOverShowsTheKillsAndKeepsTheBest(int stored, int kills, int best) {

        Host.prefs["highscore"] = stored;
        EnemyManager.deaths = kills;
        Run("load gameover");

        Assert.Equal(kills.ToString(), Get<dfLabel>("Score").Text);
        Assert.Equal(best.ToString(), Get<dfLabel>("Best").Text);
        Assert.Equal(best, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void ReplayStartsTheEndlessGameAndMenuLeaves() {

        Run("load gameover", "click Replay");
        Assert.Equal("game", Host.scene);

        Run("load gameover", "click Menu");
        Assert.Equal("loading", Host.scene);
    }

    [Fact]
    public void GooglePlayLoadsThePlayerSubmitsAndShowsTheBoard() {

        EnemyManager.deaths = 7;
        // The seven kills set before loading are what both the submit message and the board line
        // must report.
        string output = Run("load gameover", "click Share", "click Boards");

        Assert.Equal(Environment.UserName, Singletone<GooglePlayManager>.instance.player.name);
        Assert.Contains("message: Score submitted: 7 to leaderboard_highscores", output);
        Assert.Contains("leaderboard leaderboard_highscores: best 7", output);
    }
}
