/*
 * Builds each scene as a tree of objects for the host. Register maps build index 0 to the start
 * menu, 1 to an empty scene, and 2 to 9 to one shared level builder; Launch loads scene 0 and
 * plays one frame. The small helpers create named objects, components, canvases, buttons with
 * listeners and sphere triggers, and return what they made so calls can nest. Builders only create
 * and wire. Host.LoadScene wakes the scene after the builder returns, so every field a script
 * reads in Awake is set by then. Prefab trees are taken out of the world and serve only as
 * templates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The game's scenes as the host builds them: the objects, components and inspector wiring that the
/// scripts look up or are handed. 0 is the start, 1 the menu scene behind the level menu, 2 to 9 the
/// levels. Art is blank: sprites are names only.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, BuildStart);
        // Scene 1 builds nothing, so loading it leaves only the DontDestroyOnLoad objects.
        Host.RegisterScene(1, () => { });
        for (int level = 2; level <= 9; level++) Host.RegisterScene(level, BuildLevel);
    }

    /// <summary>Launches the game: scene 0 and its first frame.</summary>
    public static void Launch()
    {
        // Registration must come first, because LoadScene looks the builder up by index and would
        // throw for an unregistered one.
        Register();
        Host.LoadScene(0);
        // LoadScene already ran Awake and OnEnable; this frame runs the new scripts' Start, then
        // Update.
        Host.Step();
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        // A null parent makes a root object; the coordinates are assigned after parenting.
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Makes a new child object of that name holding a single T; the component, not the object, is
    /// returned.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static GameObject Inactive(GameObject o)
    {
        // Inside a builder the host's building flag suppresses OnDisable, and LoadScene skips
        // inactive trees, so these objects get no Awake until something activates them.
        o.SetActive(false);
        return o;
    }

    static Canvas Canvas(string name, bool enabled, GameObject parent = null)
    {
        Canvas canvas = Add<Canvas>(name, parent);
        // Host.Visible walks up the parents, so a disabled canvas hides every button and item
        // under it from clicks and from show. This is how the menus in a level start hidden.
        canvas.enabled = enabled;
        return canvas;
    }

    /// <summary>
    /// The parent is a Component, so either a Transform or a Canvas can be passed; its object
    /// becomes the button's parent.
    /// </summary>
    static Button Button(string name, Component parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent.gameObject);
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Trigger(string name, float radius, float x, float y, float z, GameObject parent = null)
    {
        GameObject o = Obj(name, parent, x, y, z);
        // Host.Touch and Host.Leave work only when both the named object and the Player object
        // have a Collider, so anything the player must touch is built through here.
        o.AddComponent<Collider>().radius = radius;
        return o;
    }

    static void BuildStart()
    {
        Obj("GameSysInfo").AddComponent<GameSysInfo>();
        Canvas menu = Canvas("SelectLevelCanvas", true);
        SelectLevel selectLevel = menu.gameObject.AddComponent<SelectLevel>();
        selectLevel.levelObjs = Obj("LevelObjs", menu.gameObject);
        for (int level = 2; level <= 9; level++)
        {
            // The for variable is one variable shared by all iterations, so a lambda capturing
            // level would see 10 after the loop and every button would call Select(10). This copy
            // gives Level2 the value 2, Level3 the value 3, and so on.
            int chosen = level;
            Button("Level" + level, selectLevel.levelObjs.transform, () => selectLevel.Select(chosen));
        }
        Button("Exit", selectLevel.levelObjs.transform, selectLevel.OpenShutDownCnvs);
        // The loading bar's slider sits under this inactive object, so it stays hidden until the
        // object is activated.
        selectLevel.loadingObjs = Inactive(Obj("LoadingObjs", menu.gameObject));
        selectLevel.slider = Add<Slider>("LoadingBar", selectLevel.loadingObjs);
        // Nested in the menu canvas and disabled, so ShutDown and Resume are unclickable until
        // this canvas is enabled, and hiding the menu canvas also hides them.
        selectLevel.shutDownCanvas = Canvas("ShutDownCanvas", false, menu.gameObject);
        selectLevel.closeBtn = Button("ShutDown", selectLevel.shutDownCanvas, selectLevel.ShutDown);
        Button("Resume", selectLevel.shutDownCanvas, selectLevel.Resume);
    }

    /// <summary>
    /// All of levels 2 to 9 share this builder, so they start identical.
    /// </summary>
    static void BuildLevel()
    {
        GameObject prefabs = Obj("Prefabs");
        GameObject bullet = Obj("Bullet", prefabs);
        bullet.AddComponent<Rigidbody>();
        GameObject blood = Obj("Blood", prefabs);
        blood.AddComponent<TimedObjDestroyer>();
        GameObject helicopter = Obj("Helicopter", prefabs);
        helicopter.AddComponent<HelicopterController>();
        helicopter.AddComponent<HelicopterEnemyManager>();
        Obj("Rotor", helicopter).AddComponent<RotorController>();
        GameObject spider = Trigger("Spider", 3, 0, 0, 0, prefabs);
        spider.AddComponent<SpiderController>();
        spider.AddComponent<SpiderHealth>();
        spider.AddComponent<SpiderAttack>().blood = blood;
        Add<Animator>("SpiderBody", spider);
        GameObject obstacle = Trigger("Obstacle", 2, 0, 0, 0, prefabs);
        // Prefab walks the tree as it is now, so the whole template tree must be built before this
        // call; anything parented to it later would still be a scene object. Removing these
        // objects from the world keeps them out of LoadScene's waking, Update, Find and show.
        Host.Prefab(prefabs);

        // The HUD; its slider shows the player's health.
        GameObject hud = Canvas("HUD", true).gameObject;
        UIAdjuster adjuster = hud.AddComponent<UIAdjuster>();
        Text scoreText = Add<Text>("ScoreText", hud);
        scoreText.gameObject.AddComponent<ScoreManager>();
        adjuster.scoreTextGameObj = scoreText.gameObject;
        Slider healthSlider = Add<Slider>("HealthSlider", hud);
        adjuster.healthUIGameObj = healthSlider.gameObject;
        adjuster.taskText1GameObj = Add<Text>("TaskText1", hud).gameObject;
        adjuster.taskText2GameObj = Add<Text>("TaskText2", hud).gameObject;
        adjuster.imageMeatGameObj = Add<Image>("ImageMeat", hud).gameObject;
        adjuster.imageStarGameObj = Add<Image>("ImageStar", hud).gameObject;
        adjuster.imageSnowflakeGameObj = Add<Image>("ImageSnowflake", hud).gameObject;
        // This adds a RectTransform only to the seven children that exist at this point:
        // ScoreText, HealthSlider, the two task texts and the three images. Children added below
        // get none, so show prints an anchored position only for these seven.
        foreach (Transform t in Enumerable.Range(0, hud.transform.childCount).Select(hud.transform.GetChild))
            t.gameObject.AddComponent<RectTransform>();
        Add<Image>("CurrentMedalImage", hud);
        GameObject stick = Obj("MobileSingleStickControl", hud);
        MobileStickEnabler stickEnabler = stick.AddComponent<MobileStickEnabler>();
        stickEnabler.image = stick.AddComponent<Image>();
        stickEnabler.joystick = stick.AddComponent<Joystick>();
        // MessageManager's Awake reads the Text on its own object, so both must sit on the same
        // object.
        Add<Text>("MessageText", hud).gameObject.AddComponent<MessageManager>();

        // The tag is what Host.Trigger uses to find the player; the radius-15 sphere is the
        // player's trigger.
        GameObject player = Trigger("Player", 15, 0, 10, 0);
        player.tag = "Player";
        // DinasourHealth's Awake writes to this slider, so the field must be set here, before
        // LoadScene wakes the scene.
        player.AddComponent<DinasourHealth>().healthSlider = healthSlider;
        player.AddComponent<WeaponsManager>();
        GameObject[] guns = new GameObject[3];
        for (int i = 0; i < guns.Length; i++)
        {
            // 5 * i - 5 places the three inactive guns at x = -5, 0 and 5. The purchaser is later
            // handed them in that order.
            guns[i] = Inactive(Obj("Gun" + (i + 1), player, 5 * i - 5, 10, 2));
            guns[i].AddComponent<GunController>().ball = bullet;
        }
        SceneryScroller scroller = player.AddComponent<SceneryScroller>();
        scroller.terrain1 = Obj("Terrain1");
        scroller.terrain2 = Obj("Terrain2", null, 0, 0, 1000);
        scroller.sideEndController1 = Trigger("SideEnd1", 5, 0, 0, 1000, scroller.terrain1);
        // Only SideEnd1 is active at start; SideEnd2 gets no Awake until it is activated. Both
        // side ends lie 1000 units past their terrains.
        scroller.sideEndController2 = Inactive(Trigger("SideEnd2", 5, 0, 0, 2000, scroller.terrain2));
        scroller.sideEndController1.tag = scroller.sideEndController2.tag = "SideEndTag";

        GameObject gameManagerObj = Obj("GameManager");
        CameraSwitcher cameraSwitcher = gameManagerObj.AddComponent<CameraSwitcher>();
        cameraSwitcher.camera1 = Add<Camera>("Camera1", gameManagerObj);
        cameraSwitcher.camera2 = Add<Camera>("Camera2", gameManagerObj);
        // With camera2 off, each SwitchCamera call flips the pair, so exactly one camera is
        // enabled at a time.
        cameraSwitcher.camera2.enabled = false;
        gameManagerObj.AddComponent<AudioSource>().Play();
        GameManager game = gameManagerObj.AddComponent<GameManager>();
        // Range(1, 27) yields 1 to 27, giving 27 sprites named Medal1 to Medal27, in that order.
        game.medalSPrites = Enumerable.Range(1, 27).Select(i => new Sprite("Medal" + i)).ToArray();
        Button("Pause", hud.transform, game.OpenPauseCanvas);
        Button("Info", hud.transform, game.ShowInfoCanvas);
        Button("Settings", hud.transform, game.OpenSettings);

        Canvas gameOver = Canvas("GameOverCanvas", false);
        Add<Text>("MaxScoreText", gameOver.gameObject);
        Add<Text>("CurrentScoreText", gameOver.gameObject);
        GameObject medalContainer = Obj("MedalContainer", gameOver.gameObject);
        Add<Text>("MedalText", medalContainer);
        Add<Image>("MedalImage", medalContainer);
        Obj("GOcontainer", gameOver.gameObject);
        Button("Restart", gameOver, game.ReStartGame);
        Button("LevelMenu", gameOver, game.OpenSelectLevel);

        Canvas pause = Canvas("PauseCanvas", false);
        Button("Resume", pause, game.ResumeGame);
        Button("Restart", pause, game.ReStartGame);
        Button("LevelMenu", pause, game.OpenSelectLevel);
        Button("Quit", pause, game.QuitGame);
        Button("QuitAndSave", pause, game.QuitAndSaveGame);

        Button("Resume", Canvas("InfoCanvas", false), game.ResumeGame);

        Canvas settings = Canvas("SettingsCanvas", false);
        SettingsCanvasManager settingsManager = settings.gameObject.AddComponent<SettingsCanvasManager>();
        settingsManager.gyroSwitch = Add<Toggle>("GyroSwitch", settings.gameObject);
        // The toggle's new value is dropped here, because the handler takes no argument.
        settingsManager.gyroSwitch.onValueChanged.AddListener(on => settingsManager.OnGyroSwitchChanged());
        settingsManager.soundSwitch = Add<Toggle>("SoundSwitch", settings.gameObject);
        settingsManager.soundSwitch.onValueChanged.AddListener(on => settingsManager.OnSoundSwitchChanged());
        Button("Resume", settings, game.ResumeGame);

        Canvas win = Canvas("WinCanvas", false);
        Add<Text>("WinScoreText", win.gameObject);
        Button("NextLevel", win, game.OpenNextLevel);
        Button("Restart", win, game.ReStartGame);
        Button("LevelMenu", win, game.OpenSelectLevel);

        Canvas shop = Canvas("ShopCanvas", false);
        ShopCanvasManager shopManager = shop.gameObject.AddComponent<ShopCanvasManager>();
        Purchaser purchaser = Add<Purchaser>("Purchaser", shop.gameObject);
        purchaser.gun1 = guns[0];
        purchaser.gun2 = guns[1];
        purchaser.gun3 = guns[2];
        // These buttons sit under the Purchaser object inside the disabled shop canvas, so they
        // cannot be clicked until that canvas is enabled.
        purchaser.buyButtons = new[]
        {
            Button("BuyGun1", purchaser, purchaser.BuyGun1),
            Button("BuyGun2", purchaser, purchaser.BuyGun2),
            Button("BuyGun3", purchaser, purchaser.BuyGun3)
        };
        Button("RestorePurchases", purchaser, purchaser.RestorePurchases);
        Button("CloseShop", shop, shopManager.CloseShop);

        Obj("Ads").AddComponent<ShowInterstitialAds>();
        Obj("ConnectionController").AddComponent<ConnectionController>();
        ObjectPooler pooler = Obj("ObjectPooler").AddComponent<ObjectPooler>();
        pooler.objectPrefabs = new[] { helicopter, spider, obstacle };
        // This array is index-matched to objectPrefabs: 1 helicopter, 3 spiders and 3 obstacles.
        pooler.amountToBuffer = new[] { 1, 3, 3 };

        // Gates the player flies through are above the spiders' line of attack.
        Trigger("Sea", 50, 0, -40, 800).AddComponent<SeaTrgiggerController>();
        ObjSpawner objSpawner = Trigger("ObjSpawner", 5, 0, 40, 300).AddComponent<ObjSpawner>();
        // A disabled script still gets Awake when the scene loads, but it gets no Start or Update
        // until it is enabled. The activator below holds a reference to it for that.
        objSpawner.enabled = false;
        // The spawner is given the obstacle template's name, "Obstacle", rather than the object
        // itself.
        objSpawner.obj_name = obstacle.name;
        objSpawner.spawnPoints = new[] { -20f, 0f, 20f }
            .Select(x => Obj("SpawnPoint", objSpawner.gameObject, x, 10, 350).transform).ToArray();
        Trigger("ObjSpawnerActivator", 5, 0, 40, 100).AddComponent<ObjSpawnerActivator>().spawners = new[] { objSpawner };

        GameObject heliSpawnerObj = Trigger("HelicopterSpawner", 5, 0, 40, 450);
        HeliPoints heliPoints = heliSpawnerObj.AddComponent<HeliPoints>();
        // A rotation of 180 degrees about y. It is given to the destination and start points, but
        // not to the end point.
        Quaternion facingPlayer = Quaternion.Euler(0, 180, 0);
        heliPoints.destinationPoint = Obj("HeliDestination", heliSpawnerObj, 0, 60, 500).transform;
        heliPoints.hStart = Obj("HeliStart", heliSpawnerObj, 0, 55, 500).transform;
        heliPoints.hEnd = Obj("HeliEnd", heliSpawnerObj, 0, 20, 500).transform;
        heliPoints.destinationPoint.rotation = heliPoints.hStart.rotation = facingPlayer;
        // SpiderController moves a spider down to hEnd, at y 20, and then on to one of these
        // points, at y 10.
        heliPoints.attackPoints = new[] { -10f, 0f, 10f }
            .Select(x => Obj("AttackPoint", heliSpawnerObj, x, 10, 500).transform).ToArray();
        HelicopterSpawner heliSpawner = heliSpawnerObj.AddComponent<HelicopterSpawner>();
        // Like the obstacle spawner, this one starts disabled and is handed to its activator to be
        // switched on.
        heliSpawner.enabled = false;
        Trigger("HelicopterSpawnerActivator", 5, 0, 40, 250).AddComponent<HelicopterSpawnerActivator>().spawner = heliSpawner;

        GameObject shopCube = Trigger("ShopCube", 5, 0, 40, 700);
        shopCube.AddComponent<ShopController>();
        shopCube.AddComponent<TimedObject>();
    }
}
