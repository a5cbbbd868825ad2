using System;
using Xunit;

public class GameOverTests : GameTest {

    [Fact]
    public void GooglePlayLoadsThePlayerSubmitsAndShowsTheBoard() {

        EnemyManager.deaths = 7;
        string output = Run("load gameover", "click Share", "click Boards");

        Assert.Equal(Environment.UserName, Singletone<GooglePlayManager>.instance.player.name);
        Assert.Contains("message: Score submitted: 7 to leaderboard_highscores", output);
        Assert.Contains("leaderboard leaderboard_highscores: best 7", output);
    }
}
