/*
 * Checks when the menu banner, the level banner and the interstitial appear across scenes. It runs
 * scene loads and clicks through the shared harness, then reads the one banner held by the ad
 * controller singleton and the printed output. The base class gives each test fresh singletons and
 * empty output, so counts of printed lines cover only that test's commands.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest {

    /// <summary>
    /// Assert.Single fails unless the controller holds exactly one banner, so every caller also
    /// checks that no scene created a second one.
    /// </summary>
    private static GoogleMobileAdBanner Banner() {

        return Assert.Single(Singletone<AndroidAdMobController>.instance.banners);
    }

    [Fact]
    public void TheMenuCreatesTheBannerOnceAndSetsTheCameraFlag() {

        CameraController.first = false;
        // Loading the menu twice is what lets the single match below show that the banner is
        // created and shown only once.
        string output = Run("load loading", "load loading");

        Assert.True(CameraController.first);
        Assert.True(Banner().IsOnScreen);
        Assert.Single(Regex.Matches(output, "ad banner shown: SMART_BANNER LowerCenter ca-app-pub-0000000000000000/0000000000"));
    }

    [Fact]
    public void LevelAdsInitialiseAHiddenBannerThatPauseShows() {

        string output = Run("load lvl1");
        Assert.False(Banner().IsOnScreen);
        Assert.DoesNotContain("interstitial", output);

        // Playing and then pausing puts the hidden level banner on screen, and Banner() still
        // finds just one.
        Run("click Play", "press Pause");
        Assert.True(Banner().IsOnScreen);
    }

    [Fact]
    public void TheEndlessGameHidesTheMenuBannerAndStartsTheInterstitial() {

        string output = Run("load loading", "load game");

        Assert.False(Banner().IsOnScreen);
        Assert.Contains("interstitial ad: ca-app-pub-0000000000000000/1111111111", output);
    }

    [Fact]
    public void GameOverShowsAHiddenBannerAndStartsTheInterstitialEachTime() {

        // The endless game between the two game-over loads adds its own interstitial start, which
        // makes three starts against two banner shows.
        string output = Run("load gameover", "load game", "load gameover");

        Assert.True(Banner().IsOnScreen);
        Assert.Equal(2, Regex.Matches(output, "ad banner shown").Count);
        Assert.Equal(3, Regex.Matches(output, "interstitial ad: ca-app-pub-0000000000000000/1111111111").Count);
    }

    [Fact]
    public void OffAndroidNoAdsOrGooglePlayAreUsed() {

        // Off Android, the output must stay empty and the ad controller uninitialised, yet the
        // menu still sets the camera flag.
        Application.platform = RuntimePlatform.LinuxPlayer;
        string output = Run("load loading", "load gameover", "click Share", "click Boards");

        Assert.Equal("", output);
        Assert.False(Singletone<AndroidAdMobController>.instance.IsInited);
        Assert.True(CameraController.first);
    }
}
