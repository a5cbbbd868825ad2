/*
 * Checks the menu's Play, Info and Mute buttons and the level select's locks, scores, stars and
 * navigation. It loads scenes, clicks buttons, then reads scene names, dfGUI controls and stored
 * prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

    [Fact]
    public void PlayOpensTheLevelSelect() {

        Run("load loading", "click Play");

        Assert.Equal("LevelSelect", Host.scene);
    }

    [Theory]
    [InlineData("SlideUp", true)]
    [InlineData("SlideDown", false)]
    public void InfoDisablesItselfAndPlaysOnlyTheSlideUpTween(string tweenName, bool played) {

        Run("load loading");
        Get<dfTweenVector3>("Info Panel").TweenName = tweenName;
        Run("click Info");

        Assert.False(Get<dfButton>("Info").IsEnabled);
        Assert.Equal(played, Get<dfTweenVector3>("Info Panel").IsPlaying);
    }

    [Fact]
    public void MuteTogglesAllAudio() {

        Run("load loading", "click Mute");
        // Mute sets both the listener pause and the shared muted flag, and a second click clears
        // both.
        Assert.True(AudioListener.pause && MuteButtonEvents.muted);

        Run("click Mute");
        Assert.False(AudioListener.pause || MuteButtonEvents.muted);
    }
}

public class LevelSelectTests : GameTest {

    /// <summary>
    /// Finds a named child under a level's button, so each level's score label and stars are read
    /// from that level's own button.
    /// </summary>
    private static T Child<T>(string level, string name) where T : Component {

        return Obj(level).transform.Find(name).gameObject.GetComponent<T>();
    }

    private static int Stars(string level) {

        return Enumerable.Range(1, 3).Count(star => Child<dfSprite>(level, "star" + star).IsVisible);
    }

    [Fact]
    public void Lvl1AndTheLevelAfterAScoredOneOpenAndTheRestAreLocked() {

        // Only lvl2 has a score, so lvl1 and lvl2 are open, lvl3 opens after the scored lvl2, and
        // lvl4 stays locked and labelled LOCKED!; a score of 40 passes the 30 goal for three
        // stars.
        Host.prefs["lvl2"] = 40;
        Run("load LevelSelect");

        Assert.Equal(new[] { "0", "40", "0", "LOCKED!" }, Enumerable.Range(1, 4).Select(i => Child<dfLabel>("lvl" + i, "score").Text));
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => Get<dfButton>("lvl" + i).IsEnabled));
        Assert.Equal(new[] { 0, 3, 0 }, new[] { Stars("lvl1"), Stars("lvl2"), Stars("lvl3") });
    }

    [Theory]
    [InlineData(30, 3)]
    [InlineData(15, 2)]
    [InlineData(10, 1)]
    [InlineData(9, 0)]
    public void StarsFollowTheGoalItsHalfAndItsThird(int score, int stars) {

        Host.prefs["lvl1"] = score;
        Run("load LevelSelect");

        Assert.Equal(stars, Stars("lvl1"));
    }

    [Fact]
    public void AnOpenLevelsButtonLoadsItAndALockedOneDoesNothing() {

        // With nothing stored, lvl2 is locked, so clicking it leaves the scene unchanged.
        Run("load LevelSelect", "click lvl2");
        Assert.Equal("LevelSelect", Host.scene);

        // These references are taken before the click, so the checks read the level select's own
        // panel and label after the scene has changed.
        dfPanel panel = Get<dfPanel>("Panel 1");
        dfLabel loading = Get<dfLabel>("loading label");
        Run("click lvl1");

        Assert.Equal("lvl1", Host.scene);
        Assert.False(panel.IsVisible);
        Assert.True(loading.IsVisible);
    }

    [Fact]
    public void BackReturnsToTheMenu() {

        Run("load LevelSelect", "click Back");

        Assert.Equal("loading", Host.scene);
    }
}
