/*
 * Builds each scene's objects in code when Host loads it. Build picks a builder by name. The menu,
 * level select and game over scenes are mostly controls wired to script methods. Any other name is
 * a play field: "game" is endless mode and lvlN is a numbered level. Each object comes from Obj,
 * which places it, tags it and gives it a collider. Control adds a GUI control to such an object
 * and can bind its Click to an action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's scenes as the engine would load them: objects named as the scripts look them
/// up, with their components and settings, and no art.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Each level's goal in kills, lvl1 first.
    /// </summary>
    public static readonly int[] goals = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18 };

    /// <summary>
    /// Zombies go on this layer, and each enemy's axeLayer is the mask 1 &lt;&lt; 8 = 256, which
    /// selects it.
    /// </summary>
    private const int enemyLayer = 8;

    /// <summary>
    /// Host calls this as its builder after unloading the old scene. Host.Load only passes names in
    /// the build, so every name not matched here is a lvl scene or "game".
    /// </summary>
    public static void Build(string name) {

        if (name == "loading") {
            BuildMenu();
        }
        else if (name == "LevelSelect") {
            BuildLevelSelect();
        }
        else if (name == "gameover") {
            BuildGameOver();
        }
        else {
            BuildPlayField(name);
        }
    }

    private static void BuildMenu() {

        // Play has no Click binding, so its script is reached only through the OnClick message
        // that DoClick sends.
        Control<dfButton>("Play").gameObject.AddComponent<PlayButtonEvents>();

        dfPanel infoPanel = Control<dfPanel>("Info Panel");
        infoPanel.gameObject.AddComponent<dfTweenVector3>().TweenName = "SlideUp";
        // The Info button's script gets the panel directly, rather than looking it up.
        Control<dfButton>("Info").gameObject.AddComponent<InfoButtonEvents>().infoPanel = infoPanel;

        Control<dfButton>("Mute").gameObject.AddComponent<MuteButtonEvents>();
        Obj("Ads").AddComponent<AdMobController>();
    }

    private static void BuildLevelSelect() {

        GUILevelManager levels = Obj("Levels").AddComponent<GUILevelManager>();
        levels.lvls = 16;
        // These are ten times the play-field goals, so lvl1's 3 becomes 30.
        levels.goals = goals.Select(g => g * 10).ToArray();

        LevelSelector selector = Obj("Level Selector").AddComponent<LevelSelector>();

        for (int i = 1; i <= 16; i++) {
            // GetMethod finds public methods only, so LoadLevel1 to LoadLevel16 must be public on
            // LevelSelector. load is declared inside the loop, so lvl5's button invokes
            // LoadLevel5.
            MethodInfo load = typeof(LevelSelector).GetMethod("LoadLevel" + i);
            GameObject level = Control<dfButton>("lvl" + i, () => load.Invoke(selector, null)).gameObject;
            // The score label and three hidden stars are parented to their level button, so
            // Transform.Find on the button reaches them.
            Child<dfLabel>(level, "score");
            for (int star = 1; star <= 3; star++) {
                Child<dfSprite>(level, "star" + star).IsVisible = false;
            }
        }

        Control<dfPanel>("Panel 1");
        Control<dfLabel>("loading label").IsVisible = false;

        dfButton back = Control<dfButton>("Back");
        LevelSelect levelSelect = back.gameObject.AddComponent<LevelSelect>();
        // Back both carries LevelSelect and has its Click bound to ExitToMainScreen.
        back.Click += (control, mouseEvent) => levelSelect.ExitToMainScreen();
    }

    /// <summary>
    /// The play field of the levels and of the endless "game".
    /// </summary>
    private static void BuildPlayField(string name) {

        // Only "game" is endless. Every other name reaching here is lvlN.
        bool endless = name == "game";

        GameObject hero = Obj("Hero", 0, 0, "Player");
        // A negative x scale makes RedNeckController.FacingRight true, so the hero starts facing
        // right.
        hero.transform.localScale = new Vector3(-0.7f, 0.7f, 1);
        hero.AddComponent<RedNeckController>();
        hero.AddComponent<AudioSource>();
        CharacterRPG rpg = hero.AddComponent<CharacterRPG>();
        rpg.thunder = Prefab("thunderbolt", "thunder");
        rpg.bomb = Prefab("bomb", "bomber");
        // The prefabs are inactive, so only their clones run.
        rpg.berserker = Prefab("berserk particles", "Untagged").AddComponent<ParticleSystem>();
        rpg.thunderSound = Clip("thunder");
        rpg.bombsound = Clip("bomb");
        rpg.berserkerSound = Clip("berserk");

        GameObject mainCamera = Obj("Main Camera", 0, 0, "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraController>().target = hero.transform;
        // Interstitial ads are used in endless mode only.
        mainCamera.AddComponent<AdObjectController>().IsInterstitialAd = endless;

        Obj("axe", 0.5f, 0, "axe").AddComponent<ShootManager>();

        GameController game = Obj("Game").AddComponent<GameController>();
        // playerPrefab is the live hero, not an inactive prefab.
        game.playerPrefab = hero;
        game.score = Obj("score text").AddComponent<GUIText>();
        game.hp = Obj("hp text").AddComponent<GUIText>();

        ParticleSystem deathParts = Prefab("death particles", "Untagged").AddComponent<ParticleSystem>();
        for (int i = 1; i <= 2; i++) {
            // Zombie 1 is at x 5 and Zombie 2 at x 10.
            GameObject zombie = Obj("Zombie " + i, 5 * i, 0, "zombie");
            zombie.layer = enemyLayer;
            zombie.AddComponent<Animator>();
            zombie.AddComponent<Rigidbody2D>();
            zombie.AddComponent<AudioSource>();
            EnemyManager enemy = zombie.AddComponent<EnemyManager>();
            enemy.axeLayer = 1 << enemyLayer;
            // Both zombies share one inactive death-particles object.
            enemy.deathParts = deathParts;
            enemy.deathSound = Clip("death");
            enemy.hitSound = Clip("hit");
        }

        Control<dfButton>("Play").gameObject.AddComponent<PlayButtonInGameEvents>();
        // These buttons call the hero's CharacterRPG methods through Click.
        Control<dfButton>("Thunder", rpg.Thunder);
        Control<dfButton>("Bomber", rpg.Bomber);
        Control<dfButton>("Berserk", rpg.Bersek);

        if (endless) {
            Obj("Level Creator", -20, 0).AddComponent<LevelCreator>();
            Obj("Bottom Border", 0, -10);
            GameObject stripe = Obj("Stripe", -20, 5, "replacer");
            StripeController stripeController = stripe.AddComponent<StripeController>();
            stripeController.spawnList = new List<Transform>();
            for (int i = 1; i <= 2; i++) {
                // Spawn 1 is at (-20, 6) and Spawn 2 at (-16, 6). The parent setter keeps these
                // world positions.
                Transform point = Obj("Spawn " + i, -24 + 4 * i, 6).transform;
                point.parent = stripe.transform;
                stripeController.spawnList.Add(point);
            }
            Obj("Game Over Trigger", -30, 0).AddComponent<GamePlayController>();
            // The endless field stops here, without any of the level objects below.
            return;
        }

        // "lvl12".Substring(3) is 12, which picks goals[11], a goal of 14.
        int level = int.Parse(name.Substring(3));
        LevelSelector selector = Obj("End Border", 100, 0).AddComponent<LevelSelector>();
        selector.currentLevel = level;
        selector.levelGoal = goals[level - 1];
        selector.tween = Control<dfPanel>("Result Panel").gameObject.AddComponent<dfTweenVector3>();
        selector.score = Control<dfLabel>("Result Score");
        selector.stars = new List<dfSprite>();
        for (int star = 1; star <= 3; star++) {
            selector.stars.Add(Control<dfSprite>("Star " + star));
            // All three result stars start hidden.
            selector.stars.Last().IsVisible = false;
        }
        selector.respawn = Obj("Respawn");
        Control<dfButton>("Next", selector.LoadNextLevel);
        Control<dfButton>("Replay", selector.ReloadCurrentLevel);
        Control<dfButton>("Menu", selector.GoToMainMenu);

        Obj("Deadly Border", 0, -20).AddComponent<DeadlyBorder>();
        Obj("Care Package", 20, 0).AddComponent<CarePackageController>();
        ObstaclesController obstacle = Obj("Obstacle", 30, 0).AddComponent<ObstaclesController>();
        // The obstacle rotates its own object.
        obstacle.rotatingObstacle = obstacle.gameObject;
        obstacle.rotationSpeed = 90;
        obstacle.isMoving = true;
        obstacle.motionSpeed = 2;
        Obj("Spike", 40, 0).AddComponent<SpikeController>().motionSpeed = 2;
        Obj("Border", 35, 0, "border");
        Obj("Wall", 50, 0, "wall");
        Obj("Crate", 60, 0).AddComponent<Destroyables>();
        Obj("Bullet", 70, 0).AddComponent<BulletManager>();
    }

    private static void BuildGameOver() {

        GameOver gameOver = Obj("Game Over").AddComponent<GameOver>();
        gameOver.scoreLabel = Control<dfLabel>("Score");
        gameOver.highscoreLabel = Control<dfLabel>("Best");
        Control<dfButton>("Replay", gameOver.ReloadLevel);
        Control<dfButton>("Menu", gameOver.BackToMenu);
        Control<dfButton>("Share", gameOver.ShareResult);
        Control<dfButton>("Boards", gameOver.ShowBoards);
        Obj("Ads").AddComponent<AdMobControllerFull>();
    }

    /// <summary>
    /// Every object can be touched, so each has a collider.
    /// </summary>
    private static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged") {

        // The constructor has already added the object to Host.objects, and the initializer then
        // sets the tag.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        // The collider is what Physics2D.OverlapCircleAll and Program's trigger sends look for.
        go.AddComponent<Collider2D>();
        return go;
    }

    /// <summary>
    /// A prefab is an inactive object, so only its clones play.
    /// </summary>
    private static GameObject Prefab(string name, string tag) {

        GameObject go = Obj(name, 0, 0, tag);
        // While inactive, the prefab is skipped by frames and by GameObject.Find, and components
        // added to it get no Awake.
        go.SetActive(false);
        return go;
    }

    private static T Control<T>(string name, Action click = null) where T : dfControl, new() {

        T control = Obj(name).AddComponent<T>();
        if (click != null) {
            // The click's arguments are dropped, so a parameterless method can be bound.
            control.Click += (c, mouseEvent) => click();
        }
        return control;
    }

    private static T Child<T>(GameObject parent, string name) where T : dfControl, new() {

        T child = Control<T>(name);
        // The parent setter keeps the child's world position, (0, 0).
        child.transform.parent = parent.transform;
        return child;
    }

    private static AudioClip Clip(string name) {

        return new AudioClip { name = name };
    }
}
