/*
 * Exercises a level scene end to end: the paused start, camera follow, HUD text, enemy movement
 * and combat, the three powers and their recharge, hero damage and healing, results with stars,
 * navigation and moving hazards. The frames command advances time, so timed effects are checked by
 * stepping a set number of frames past their duration. Static counters such as EnemyManager.deaths
 * are written directly between commands to set up states that the scene reads on its next frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {

    /// <summary>
    /// Counts over Host.objects, which still lists inactive objects, as the tests that read
    /// deactivated zombies through Obj rely on.
    /// </summary>
    private static int Count(string name) {

        return Host.objects.Count(g => g.name == name);
    }

    [Fact]
    public void TheLevelOpensPausedAndPlayStartsIt() {

        Run("load lvl1");
        // The level opens with time stopped and the camera at its start point.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0, -15, 10), Obj("Main Camera").transform.position);

        Run("click Play");
        Assert.Null(GameObject.Find("Play"));
        Assert.Equal(1, Time.timeScale);
        // One frame of play has started the camera moving up, so it is checked only within a
        // range.
        Assert.InRange(Obj("Main Camera").transform.position.y, -14.9f, -10);
    }

    [Fact]
    public void TheCameraFramesTheHeroAndPauseAndMuteToggle() {

        // After 120 frames of play the camera has settled over the hero at x 0 and y 2.5, checked
        // to two decimals.
        Run("load lvl1", "click Play", "frames 120");
        Assert.Equal(0, Obj("Main Camera").transform.position.x, 2);
        Assert.Equal(2.5, Obj("Main Camera").transform.position.y, 2);

        // A press given a number still toggles only once, since the single press that follows
        // resumes time.
        Run("press Pause 2");
        Assert.Equal(0, Time.timeScale);
        Run("press Pause", "press Mute 2");
        Assert.Equal(1, Time.timeScale);
        Assert.True(AudioListener.pause);
        Run("press Mute");
        Assert.False(AudioListener.pause);
    }

    [Theory]
    [InlineData(1234, "49%", 0)]
    [InlineData(1500, "60%", 1)]
    [InlineData(2501, "100%", 2)]
    [InlineData(0, "0%", 0)]
    public void TheHudShowsScoreAndHpInItsColour(float hp, string text, int colour) {

        Run("load lvl1");
        // Seven kills show as a score of 70, ten points each.
        EnemyManager.deaths = 7;
        Get<RedNeckController>("Hero").currentHp = hp;
        Run("frames 1");

        Assert.Equal("70", Get<GUIText>("score text").text);
        Assert.Equal(text, Get<GUIText>("hp text").text);
        Assert.Equal(new[] { Color.red, Color.white, Color.green }[colour], Get<GUIText>("hp text").color);
    }

    [Fact]
    public void EnemiesWalkTurnAndStopToAttackTheHero() {

        Run("load lvl1", "click Play");
        Rigidbody2D body = Get<Rigidbody2D>("Zombie 1");
        // Zombies walk left at speed 10. A wall reverses them, leaving another zombie's contact
        // changes nothing, and leaving a crate turns them back.
        Assert.Equal(-10, body.velocity.x);

        Run("send OnCollisionEnter2D \"Zombie 1\" Wall", "frames 1");
        Assert.Equal(10, body.velocity.x);
        Run("send OnCollisionExit2D \"Zombie 1\" \"Zombie 2\"", "frames 1");
        Assert.Equal(10, body.velocity.x);
        Run("send OnCollisionExit2D \"Zombie 1\" Crate", "frames 1");
        Assert.Equal(-10, body.velocity.x);

        // Touching the hero stops the zombie and sets its attack flag; leaving restores the
        // leftward walk and clears the flag.
        Run("send OnTriggerEnter2D \"Zombie 1\" Hero");
        Assert.Equal(0, body.velocity.x);
        Assert.True(Get<Animator>("Zombie 1").bools["attack"]);
        Run("send OnTriggerExit2D \"Zombie 1\" Hero");
        Assert.Equal(-10, body.velocity.x);
        Assert.False(Get<Animator>("Zombie 1").bools["attack"]);
    }

    [Fact]
    public void TheAxeWoundsAnEnemyInReachAndKillsIt() {

        // Moving Zombie 1 half a unit puts it in the axe's reach while Zombie 2 stays out, so only
        // Zombie 1's health drops, from 100 to 0.
        Run("load lvl1", "click Play", "move \"Zombie 1\" 0.5 0", "press Attack 10");
        Assert.Equal(0, Get<EnemyManager>("Zombie 1").health);
        Assert.Equal(100, Get<EnemyManager>("Zombie 2").health);

        // Death effects follow on the next frame, and 24 frames later the body is deactivated and
        // returned to the spawn pool.
        string output = Run("frames 1");
        Assert.Contains("sound: death", output);
        Assert.Contains(Host.objects, g => g.name == "death particles(Clone)" && g.activeSelf);
        Assert.True(EnemyManager.deaths > 0);

        Run("frames 24");
        Assert.False(Obj("Zombie 1").activeSelf);
        Assert.Contains(Obj("Zombie 1"), SpawnManager.objectTransferPool);
    }

    [Fact]
    public void AnEnemyWithoutHealthDiesOutOfTheAxesReach() {

        Run("load lvl1", "click Play");
        // Zeroing health directly shows that death is checked on each frame, not only when the axe
        // hits.
        Get<EnemyManager>("Zombie 1").health = 0;
        Run("frames 30");

        Assert.False(Obj("Zombie 1").activeSelf);
        Assert.Equal(1, EnemyManager.deaths);
    }

    [Fact]
    public void ThunderCastsTwentyEightBoltsOnceWhileTimeRuns() {

        // Thunder casts nothing before Play, and two clicks after Play still give one volley of 28
        // bolts, the leftmost at x -27.
        Run("load lvl1", "click Thunder");
        Assert.Equal(0, Count("thunderbolt(Clone)"));

        Run("click Play", "click Thunder", "click Thunder");
        GameObject[] bolts = Host.objects.Where(g => g.name == "thunderbolt(Clone)").ToArray();
        Assert.Equal(28, bolts.Length);
        Assert.Equal(-27, bolts.Min(b => b.transform.position.x));
        Assert.Equal(4, bolts[0].transform.position.y);

        Run("send OnTriggerEnter2D \"Zombie 1\" \"thunderbolt(Clone)\"");
        // A bolt takes 75 of the zombie's 100 health, and all bolts are gone within 60 frames.
        Assert.Equal(25, Get<EnemyManager>("Zombie 1").health);
        Run("frames 60");
        Assert.Equal(0, Count("thunderbolt(Clone)"));
    }

    [Fact]
    public void BomberDropsTwentyBombsThatKill() {

        Run("load lvl1", "click Play", "click Bomber");
        // One of the twenty bombs kills Zombie 1 within 12 frames, and all of them clear within 60
        // more.
        Assert.Equal(20, Count("bomb(Clone)"));
        Assert.Equal(-1.5f, Obj("bomb(Clone)").transform.position.y);

        Run("send OnTriggerEnter2D \"Zombie 1\" \"bomb(Clone)\"", "frames 12");
        Assert.Equal(1, EnemyManager.deaths);
        Assert.False(Obj("Zombie 1").activeSelf);
        Run("frames 60");
        Assert.Equal(0, Count("bomb(Clone)"));
    }

    [Fact]
    public void BerserkGrowsTheHeroAndTheAxeForTenSeconds() {

        Run("load lvl1", "click Play", "click Berserk");
        // Berserk spawns two particle objects and raises axe power from 10 to 1000. After 36
        // frames the hero's x scale is -1.5, and 600 frames later it is back to -0.7 with power at
        // 10.
        Assert.Equal(2, Count("berserk particles(Clone)"));
        Assert.Equal(1000, Get<ShootManager>("axe").axePower);

        Run("frames 36");
        Assert.Equal(-1.5f, Obj("Hero").transform.localScale.x);
        Run("frames 600");
        Assert.Equal(-0.7f, Obj("Hero").transform.localScale.x);
        Assert.Equal(10, Get<ShootManager>("axe").axePower);

        // With 11 kills the used power refills on the next frame, and the click then spends it
        // again.
        EnemyManager.deaths = 11;
        Run("frames 1", "click Berserk", "frames 1");
        Assert.False(Get<CharacterRPG>("Hero").zerk);
    }

    [Theory]
    [InlineData(1, true, true, true)]
    [InlineData(11, true, false, false)]
    [InlineData(19, false, true, false)]
    [InlineData(31, true, false, true)]
    [InlineData(20, false, false, false)]
    public void PowersRechargeOnePastAMultipleOfTheirInterval(int kills, bool zerk, bool thunder, bool bomber) {

        Run("load lvl1");
        CharacterRPG rpg = Get<CharacterRPG>("Hero");
        // All three flags are cleared first, so a true result can only come from the recharge on
        // the next frame.
        rpg.zerk = rpg.thunderbolt = rpg.bomber = false;
        EnemyManager.deaths = kills;
        Run("frames 1");

        Assert.Equal(new[] { zerk, thunder, bomber }, new[] { rpg.zerk, rpg.thunderbolt, rpg.bomber });
    }

    [Fact]
    public void TheHeroLosesEnemyPowerUntilTheDeadlyBorderKillsHim() {

        // One stay with a touching zombie takes 1 hp from 2500. After the deadly border, the next
        // stay leaves the hero dead at 0 hp and the zombie walking again.
        Run("load lvl1", "click Play", "send OnTriggerEnter2D \"Zombie 1\" Hero", "send OnTriggerStay2D Hero \"Zombie 1\"");
        RedNeckController hero = Get<RedNeckController>("Hero");
        Assert.Equal(2499, hero.currentHp);

        Run("send OnTriggerEnter2D \"Deadly Border\" Hero", "send OnTriggerStay2D Hero \"Zombie 1\"");
        Assert.True(hero.isDead);
        Assert.Equal(0, hero.currentHp);
        Assert.Equal(-10, Get<Rigidbody2D>("Zombie 1").velocity.x);
    }

    [Fact]
    public void CarePackageHealsTheHeroAndIsRemoved() {

        Run("load lvl1", "click Play", "send OnTriggerEnter2D \"Care Package\" Hero");

        // The heal is checked only within a range, and the package object must be gone.
        Assert.InRange(Get<RedNeckController>("Hero").currentHp, 2600, 4999);
        Assert.Null(GameObject.Find("Care Package"));
    }

    [Fact]
    public void TheEndBorderKeepsTheBestScoreShowsTheResultAndPauses() {

        // The stored 100 beats this run's 25, so it stays stored while the result label shows 25.
        Host.prefs["lvl1"] = 100;
        Run("load lvl1", "click Play", "send OnTriggerEnter2D Hero \"End Border\"");

        // Reaching the end moves the camera to x -20, hides the respawn point, plays the result
        // panel tween and stops time.
        Assert.Equal(-20, Obj("Main Camera").transform.position.x, 2);
        Assert.False(Obj("Respawn").activeSelf);
        Assert.Equal("25", Get<dfLabel>("Result Score").Text);
        Assert.Equal(100, PlayerPrefs.GetInt("lvl1"));
        Assert.True(Get<dfTweenVector3>("Result Panel").IsPlaying);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(2, 1000, 30, 3)]
    [InlineData(1, 500, 15, 2)]
    [InlineData(0, 1099, 10, 1)]
    [InlineData(0, 999, 9, 0)]
    public void TheLevelScoreIsStoredWithItsStars(int kills, float hp, int score, int stars) {

        Run("load lvl1");
        EnemyManager.deaths = kills;
        Get<RedNeckController>("Hero").currentHp = hp;
        Run("send OnTriggerEnter2D Hero \"End Border\"");

        Assert.Equal(score.ToString(), Get<dfLabel>("Result Score").Text);
        Assert.Equal(score, PlayerPrefs.GetInt("lvl1"));
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(star => Get<dfSprite>("Star " + star).IsVisible));
    }

    [Fact]
    public void NextNeedsAScoreReplayReloadsAndMenuLeaves() {

        // Next does nothing until the level has a result; after that it loads lvl2, where Replay
        // restores the hero to 2500 hp.
        Run("load lvl1", "click Next");
        Assert.Equal("lvl1", Host.scene);

        Run("send OnTriggerEnter2D Hero \"End Border\"", "click Next");
        Assert.Equal("lvl2", Host.scene);

        Get<RedNeckController>("Hero").currentHp = 1;
        Run("click Replay");
        Assert.Equal("lvl2", Host.scene);
        Assert.Equal(2500, Get<RedNeckController>("Hero").currentHp);

        Run("click Menu");
        Assert.Equal("loading", Host.scene);
    }

    [Fact]
    public void ObstacleAndSpikeMoveAndTurnAtABorder() {

        // After 59 frames the obstacle and spike reach x 32 and 42, and a border reverses each to
        // speed -2.
        Run("load lvl1", "click Play", "frames 59");
        Assert.Equal(32, Obj("Obstacle").transform.position.x, 1);
        Assert.Equal(42, Obj("Spike").transform.position.x, 1);

        Run("send OnTriggerEnter2D Obstacle Border", "send OnTriggerEnter2D Spike Border");
        Assert.Equal(-2, Get<ObstaclesController>("Obstacle").motionSpeed);
        Assert.Equal(-2, Get<SpikeController>("Spike").motionSpeed);
    }

    [Fact]
    public void CrateGoesAFifthOfASecondAfterTheHeroHitsIt() {

        // The crate survives 10 frames after the hit and is gone by 13.
        Run("load lvl1", "click Play", "send OnCollisionEnter2D Crate Hero", "frames 10");
        Assert.NotNull(GameObject.Find("Crate"));

        Run("frames 3");
        Assert.Null(GameObject.Find("Crate"));
    }

    [Fact]
    public void BulletGoesAfterASecondOrAtOnceOnATrigger() {

        // A bullet is still there after 50 frames and gone by 65, while a wall trigger removes it
        // at once, even before Play.
        Run("load lvl1", "click Play", "frames 50");
        Assert.NotNull(GameObject.Find("Bullet"));
        Run("frames 15");
        Assert.Null(GameObject.Find("Bullet"));

        Run("load lvl1", "send OnTriggerEnter2D Bullet Wall");
        Assert.Null(GameObject.Find("Bullet"));
    }
}
