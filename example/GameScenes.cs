/*
 * Builds each of the game's five scenes in code. Register creates the two shared skin materials
 * and hands one builder per Scenes value to Engine, keyed by the value's name. Each builder first
 * adds a sound controller, then creates GameObjects with the Make, Label, Picture, Panel, Trigger
 * and Solid helpers. Add<T> attaches each script and fills its fields by reflection from
 * alternating name and value arguments. Register must run before any PlayerSelection build,
 * because that builder reads the shared materials.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's five scenes, built in code with the values their inspectors would hold. Art and
/// sound are blank placeholders that carry names only.
/// </summary>
public static class GameScenes {
    // The frame and rim materials are assets: every PlayerSelection build gets the same two, so a
    // skin put on them stays for the run. Register makes them anew for each run.
    private static Material frameMaterial;
    private static Material rimMaterial;

    public static void Register() {
        // The textures only carry a skin name; PlayerSelection copies them into its temporary
        // materials, and the screen command prints their names.
        frameMaterial = new Material { name = "FrameMaterial", mainTexture = new Texture2D { name = "Red Frame" } };
        rimMaterial = new Material { name = "RimMaterial", mainTexture = new Texture2D { name = "Plain Rim" } };
        // Scenes are registered under the enum member's name, the same string that
        // SceneManager.LoadScene receives elsewhere, so the two must stay matched.
        Engine.RegisterScene(Scenes.SplashScreen.ToString(), SplashScreen);
        Engine.RegisterScene(Scenes.MainMenu.ToString(), MainMenu);
        Engine.RegisterScene(Scenes.PlayerSelection.ToString(), PlayerSelection);
        Engine.RegisterScene(Scenes.LoadingScreen.ToString(), LoadingScreen);
        Engine.RegisterScene(Scenes.GamePlay.ToString(), GamePlay);
    }

    private static void SplashScreen() {
        // Every scene makes its own sound controller; GDK_SFXController.Awake destroys any copy
        // after the first, so the first scene's controller is the one kept.
        SFXController();
        Add<GDK_SplashScreen>(Make("SplashScreen"), "NextScene", Scenes.MainMenu, "WaitTime", 2f);
    }

    private static void MainMenu() {
        SFXController();
        Transform canvas = Make("Canvas").transform;
        // Coins takes the Text component itself, while Freecoins and the two screens take
        // GameObjects, matching what each field holds; Panel leaves the screens hidden.
        Add<GDK_MainMenu>(Make("MainMenu"), "NextScene", Scenes.GamePlay, "EnableLoadingScreen", true,
            "EnableSurvivalMode", true, "SurvivalModeScene", Scenes.GamePlay,
            "ShareMessage", "Ride the hills with me!", "Coins", Label("Coins", canvas, "0"),
            "Freecoins", Label("FreeCoins", canvas, "Free coins").gameObject,
            "SettingsScreen", Panel("SettingsScreen", canvas, "Settings").gameObject,
            "ExitScreen", Panel("ExitScreen", canvas, "Exit the game?").gameObject);
        // The store screen starts hidden and holds the two button labels as children;
        // GDK_StoreManager.OpenStore shows it.
        Transform store = Panel("StoreScreen", canvas, "Store");
        Label("RemoveAds", store, "Remove ads");
        Label("RestorePurchases", store, "Restore purchases");
        Add<GDK_StoreManager>(Make("StoreManager"), "StoreScreen", store.gameObject);
    }

    private static void PlayerSelection() {
        SFXController();
        Transform canvas = Make("Canvas").transform;
        GDK_PlayerSelection.Selection_UI ui = new GDK_PlayerSelection.Selection_UI {
            CoinsAmount = Label("CoinsAmount", canvas, "0"),
            Back = Make("Back", canvas).AddComponent<Button>()
        };
        // Six skins, matching GDKSettings' TotalPlayers of 6: three frames, then three rims. Store
        // products start at 1 because product 0 is remove-ads in GDK_InAppController.
        GDK_PlayerSelection.PlayerAttributes[] skins = {
            Skin(canvas, "Red Frame", true, ItemPurchaseTypes.None),
            Skin(canvas, "Blue Frame", true, ItemPurchaseTypes.VirtualItem, price: 50),
            Skin(canvas, "Gold Frame", true, ItemPurchaseTypes.CurrencyItem, price: 500, product: 1),
            Skin(canvas, "Chrome Rim", false, ItemPurchaseTypes.VirtualItem, price: 40),
            Skin(canvas, "Neon Rim", false, ItemPurchaseTypes.LevelBased, level: 3),
            Skin(canvas, "Carbon Rim", false, ItemPurchaseTypes.CurrencyItem, price: 500, product: 2)
        };
        GDK_PlayerSelection selection = Add<GDK_PlayerSelection>(Make("PlayerSelection"),
            "PreviousScene", Scenes.MainMenu, "SelectionUI", ui, "Players", skins);
        // Both fields point at the shared materials, so a skin chosen in one visit still shows in
        // the next.
        selection._frameMat = frameMaterial;
        selection._rimMat = rimMaterial;
        // The temporary materials are new on each build but start with whatever texture the shared
        // ones hold at that moment.
        selection._TempframeMat = new Material { name = "TempFrameMaterial", mainTexture = selection._frameMat.mainTexture };
        selection._TemprimMat = new Material { name = "TempRimMaterial", mainTexture = selection._rimMat.mainTexture };
    }

    private static GDK_PlayerSelection.PlayerAttributes Skin(Transform canvas, string name, bool frame, ItemPurchaseTypes type,
        int price = 0, int product = 0, int level = 0) {
        // Each skin is an Image under the canvas, with an empty price label as its child.
        GameObject skin = Make(name, canvas);
        skin.AddComponent<Image>();
        GameObject priceObject = Label(name + " Price", skin.transform, "").gameObject;
        return new GDK_PlayerSelection.PlayerAttributes {
            PlayerName = name, PlayerObject = skin, PriceObject = priceObject, Frame = frame, PurchaseType = type,
            Texture = new Sprite { name = name, texture = new Texture2D { name = name } },
            VirtualItemPrice = price, CurrencyItemPrice = price / 100f, CurrencyItemIndex = product, LevelRequired = level
        };
    }

    private static void LoadingScreen() {
        SFXController();
        Label("Loading", Make("Canvas").transform, "Loading...");
        // GDK_LoadingScreen.Start loads GameManager.Instance.NextSceneToLoad, so that value must
        // be set before this scene opens.
        Make("LoadingScreen").AddComponent<GDK_LoadingScreen>();
    }

    private static void GamePlay() {
        SFXController();
        Transform canvas = Make("Canvas").transform;
        GameObject steering = Make("SteeringButtons", canvas);
        Image progress = Picture("Progress", canvas, 0f);
        Transform finish = Panel("GameFinishPanel", canvas, "Level complete");
        Transform reward = Panel("LevelRewardPanel", canvas, "Reward");
        Transform revive = Panel("SecondTryPanel", canvas, "Watch a video to revive?");

        Transform track = Make("Track").transform;
        // The start platform is tagged Ground and is handed to GameHandler as its lastplatform.
        GameObject startPlatform = Make("StartPlatform", track, "Ground");
        startPlatform.AddComponent<BoxCollider>();
        GameObject bike = Make("Bike");
        // Positions are world positions set after parenting, so the rider sits 1 unit above the
        // bike's origin.
        bike.transform.position = new Vector3(0, 1, 0);
        bike.AddComponent<BoxCollider>();
        bike.AddComponent<Rigidbody>();
        controlHub hub = bike.AddComponent<controlHub>();
        hub.canJump = true;
        GameObject rider = Make("Rider", bike.transform);
        rider.transform.position = new Vector3(0, 2, 0);
        GameObject helmetMount = Make("HelmetMount", rider.transform);
        GameObject helmet = Make("Helmet", helmetMount.transform);
        helmet.AddComponent<BoxCollider>();
        // The helmet's childscript is tied to the mount that holds it, not to the rider.
        helmet.AddComponent<childscript>().Parent = helmetMount;
        Transform axle = Make("RearAxle", bike.transform).transform;
        axle.position = new Vector3(0, 0.5f, -1);
        Transform swingarm = Make("Swingarm", bike.transform).transform;
        GameObject shock = Make("RearShock", bike.transform);
        Transform spring = Make("Spring", shock.transform).transform;
        // The shock script gets the axle as its target, the spring as its child and the swingarm
        // as the angle it follows.
        rear_suspensionAmmo suspension = shock.AddComponent<rear_suspensionAmmo>();
        suspension.target = axle;
        suspension.ammoSpring = spring;
        suspension.pendulumAngle = swingarm;
        keyboardControls controls = bike.AddComponent<keyboardControls>();
        controls.RightLeftControl = steering;
        controls.bikeplayer = bike;
        controls.anim = bike.AddComponent<Animator>();
        bike.AddComponent<startendscript>().ctrlhub = hub;

        // The coin is tagged Coin and has a trigger collider, so the touch command can find it
        // when it is active.
        GameObject coin = Engine.Prefab("Coin");
        coin.tag = "Coin";
        coin.AddComponent<coin>();
        coin.AddComponent<BoxCollider>().isTrigger = true;

        // The handler's object is tagged GameController, which GameManager.GetGameHandler searches
        // for. The rider is passed twice, as rider and Character. Flag starts inactive. There are
        // five platforms, Platform0 to Platform4 tagged Ground, and nine hurdles, Hurdle0 to
        // Hurdle8 tagged Obstacle.
        Add<GameHandler>(Make("GameHandler", null, "GameController"),
            "GameFinishPanel", finish.gameObject, "LevelRewardPanel", reward.gameObject,
            "GameOverPanel", Panel("GameOverPanel", canvas, "Game over").gameObject,
            "PausePanel", Panel("PausePanel", canvas, "Paused").gameObject,
            "CompletionTime", Label("CompletionTime", finish, "00:00"), "Reward", Label("Reward", reward, "0"),
            "Pause", Make("PauseButton", canvas).AddComponent<Button>(), "GameTime", Label("GameTime", canvas, "00:00"),
            "rider", rider, "imageFill", progress, "_player", bike, "ReviveFiller", Picture("ReviveFiller", revive, 0f),
            "SecondTryPanel", revive.gameObject, "lastplatform", startPlatform, "ctrlhub", hub, "Character", rider,
            "EnableLoadingScreen", true, "NextScene", Scenes.GamePlay,
            "StartCollider", Trigger(Make("StartCollider", null, "Start")), "EndCollider", Trigger(Make("EndCollider", null, "End")),
            "Flag", Make("Flag", null, null, false),
            "platform", Enumerable.Range(0, 5).Select(i => Solid("Platform" + i, "Ground")).ToArray(),
            "hurdles", Enumerable.Range(0, 9).Select(i => Solid("Hurdle" + i, "Obstacle")).ToArray(),
            "Coin", coin, "platformAndObstacles", track, "stdlvlDist", 400f, "Gap", 20);

        Add<CameraMovment>(Make("Main Camera"), "Rider", rider, "offset", new Vector3(-12, 4, 0), "followspeed", 30f);
        // The loop trigger sits 120 units along z; only its entry collider starts enabled, since
        // nextCol is turned off on the script that Add returns.
        GameObject loop = Trigger(Make("Loop", null, "Loop"));
        loop.transform.position = new Vector3(0, 1, 120);
        Add<LoopDetector>(loop, "nextCol", Make("LoopExit").AddComponent<BoxCollider>(),
            "previousCol", Make("LoopEntry").AddComponent<BoxCollider>()).nextCol.enabled = false;
        Make("EscapeToMenu").AddComponent<toMainMenu>();
    }

    /// <summary>
    /// The sound controller that every scene holds, with a clip for each SoundType.
    /// </summary>
    private static void SFXController() {
        // Enum.GetNames orders names by their values, so Clips[(int)sound] finds the clip named
        // after that sound when the values run 0, 1, 2 and so on.
        Add<GDK_SFXController>(Make("SFXController"), "Clips",
            Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToArray());
    }

    private static GameObject Make(string name, Transform parent = null, string tag = null, bool active = true) {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        go.transform.SetParent(parent);
        // A null tag keeps the object's default tag.
        go.tag = tag ?? go.tag;
        // Only the flag is created inactive.
        go.SetActive(active);
        return go;
    }

    private static Text Label(string name, Transform parent, string text) {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(string name, Transform parent, float fill) {
        Image image = Make(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// A hidden panel with its title.
    /// </summary>
    private static Transform Panel(string name, Transform parent, string title) {
        // A panel is a Text with its title, switched off.
        Text panel = Label(name, parent, title);
        panel.gameObject.SetActive(false);
        return panel.transform;
    }

    /// <summary>
    /// The same object is returned, so this call can wrap Make inline.
    /// </summary>
    private static GameObject Trigger(GameObject go) {
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Unlike Trigger, this collider is solid, and the object comes from Engine.Prefab rather than
    /// Make.
    /// </summary>
    private static GameObject Solid(string name, string tag) {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<BoxCollider>();
        return prefab;
    }

    /// <summary>
    /// Adds a script and sets its serialized fields, public or not, as a scene file does.
    /// </summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : MonoBehaviour, new() {
        T script = go.AddComponent<T>();
        // Arguments alternate name then value, so i steps by 2: ("WaitTime", 2f) sets WaitTime to
        // 2.
        for (int i = 0; i < fields.Length; i += 2) {
            // Private fields are found only when T declares them itself, not when a base class
            // does.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(script, fields[i + 1]);
        }
        return script;
    }
}
