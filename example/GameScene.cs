using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built in code with the engine stand-in: every object that the scripts
/// look up by name or tag, every inspector field they read, the prefabs and the Resources, and
/// the buttons a player clicks, each with what its onClick calls.
/// </summary>
public class GameScene
{
    public GuiManager gui;
    public FartMan player;
    public MainMenu mainMenu;
    public GiftShop giftShop;
    public GameOverMenu gameOverMenu;
    public ObjectSpawner objectSpawner;
    public ObjectGenerator generator;
    public SkyGenerator skyGenerator;
    public readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    public readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// A name may be used more than once (Back, Close, Rate). Click and Clickable look only at
    /// buttons that are active in the hierarchy, and they check them in the order they were added.
    /// </summary>
    readonly List<(string name, GameObject button, Action onClick)> buttons = new List<(string, GameObject, Action)>();

    /// <summary>Starts the engine afresh with the save files in saveFolder and builds the scene.</summary>
    public static GameScene Build(string saveFolder)
    {
        Engine.Reset();
        // The save folder is set before Make, so every script added there sees this folder.
        Application.persistentDataPath = saveFolder;
        var scene = new GameScene();
        scene.Make();
        return scene;
    }

    /// <summary>Clicks the button of that name if it is on screen.</summary>
    public bool Click(string name)
    {
        // With no match, FirstOrDefault gives the default tuple, whose onClick is null. That is
        // how a missing or hidden button is told apart.
        var found = buttons.FirstOrDefault(b => b.name == name && b.button.activeInHierarchy);
        if (found.onClick == null) return false;
        Engine.Safely(found.onClick);
        return true;
    }

    public IEnumerable<string> Clickable()
    {
        // Distinct folds the several Back or Close buttons that can be on screen together into one
        // name.
        return buttons.Where(b => b.button.activeInHierarchy).Select(b => b.name).Distinct();
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0f);
        // The parent setter keeps the world position, so x and y are world coordinates wherever
        // the parent is.
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    GameObject Prefab(string name, string tag = "Untagged", bool collider = true)
    {
        var g = Engine.Prefab(name);
        g.tag = tag;
        g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        if (collider) g.AddComponent<Collider2D>();
        // A later prefab of the same name replaces the earlier one in the dictionary.
        prefabs[name] = g;
        return g;
    }

    GameObject Panel(string name, GameObject parent = null, bool active = false, float y = 0f)
    {
        var g = Obj(name, parent, 0f, y, active: active);
        // This is added after Obj has placed and parented the object. The RectTransform takes over
        // the plain transform's position, parent and children.
        g.AddComponent<RectTransform>();
        panels.Add(g);
        return g;
    }

    static Text Label(string name, string text, GameObject parent = null, bool active = true)
    {
        var t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    GameObject Button(string name, GameObject parent, Action onClick, bool active = true)
    {
        var g = Obj(name, parent, active: active);
        g.AddComponent<RectTransform>();
        buttons.Add((name, g, onClick));
        return g;
    }

    menuButton MenuButton(string name, GameObject parent, int selection, bool active = true)
    {
        menuButton m = null;
        // The lambda reads m only when the button is clicked, and by then m has been assigned
        // below.
        var g = Button(name, parent, () => m.purchase(), active);
        m = g.AddComponent<menuButton>();
        m.selection = selection;
        return m;
    }

    static AudioSource Sound(string name, string tag = "Untagged")
    {
        return Obj(name, tag: tag).AddComponent<AudioSource>();
    }

    static PowerUp Kind(GameObject prefab, int points)
    {
        var p = prefab.AddComponent<PowerUp>();
        p.dontChange = true;
        p.points = points;
        return p;
    }

    Food FoodPrefab(string name, string tag, float power, int points)
    {
        var f = Prefab(name, tag).AddComponent<Food>();
        f.xSpeed = 2f;
        f.power = power;
        f.points = points;
        f.coinRange = 8f;
        return f;
    }

    Enemy EnemyPrefab(string name, int points)
    {
        var g = Prefab(name, "Enemy");
        g.GetComponent<Collider2D>().size = new Vector2(1.5f, 1f);
        g.AddComponent<Animator>();
        var body = g.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.constraints = RigidbodyConstraints2D.FreezeAll;
        var e = g.AddComponent<Enemy>();
        e.points = points;
        e.throwVelocity = new Vector2(5f, 8f);
        e.deadSprite = new Sprite { name = name + " knocked out" };
        return e;
    }

    GameObject SkyPiece(string name)
    {
        var g = Prefab(name, collider: false);
        g.AddComponent<SkyGroup>();
        g.AddComponent<SkySpawner>();
        return g;
    }

    void Make()
    {
        // GuiManager comes first, so that its Start writes the save files before any other
        // script reads them.
        var guiObject = Obj("GuiManager", tag: "GUI");
        gui = guiObject.AddComponent<GuiManager>();

        var camera = Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        camera.orthographicSize = 10f;
        camera.transform.position = new Vector3(0f, 0f, -10f);

        foreach (var name in new[] { "Fart Attack", "Fartman Scream", "FartMan Hit", "FartMan Ow", "Coin Pickup", "Power Up", "Punch", "Crash", "Reverse Scream", "Denied" })
            Sound(name);
        Sound("Basic Fart", "Fart Sounds");
        Sound("Game Music", "Game Music");
        Sound("Gameover Music", "Game Over Music");

        var scenery = Obj("Scenery", tag: "Scenery");
        scenery.AddComponent<SpriteRenderer>();
        scenery.AddComponent<Animator>();
        scenery.AddComponent<SceneryScroll>();
        Obj("Extras Canvas").AddComponent<RectTransform>();
        new GameObject("GameSparks Manager").AddComponent<GameSparksManager>();
        new GameObject("Mouse Object").AddComponent<MouseObject>();

        // The player and what it makes.
        var fart = Prefab("Fart Cloud", collider: false);
        fart.AddComponent<ParticleSystem>();
        var cloud = fart.AddComponent<GasCloud>();
        cloud.transColor = new Color(1f, 1f, 1f, 0f);
        cloud.moveRate = 1f;
        cloud.killTime = 2f;
        cloud.transTime = 1f;
        var attack = Prefab("Fart Attack Cloud", collider: false);
        attack.AddComponent<ParticleSystem>();
        var attackCloud = attack.AddComponent<GasCloud>();
        attackCloud.transColor = cloud.transColor;
        attackCloud.killTime = 1f;
        attackCloud.transTime = 2f;
        // Engine.Prefab is called directly here, so this prefab gets no sprite or collider and is
        // not entered in prefabs.
        var points = Engine.Prefab("Points");
        points.AddComponent<Text>();
        var label = points.AddComponent<ObjectLabel>();
        label.willKillSelf = true;
        label.life = 1f;
        var rocket = Prefab("Rocket Ship", collider: false).AddComponent<RocketShip>();
        rocket.rideTime = 4f;
        rocket.speed = 20f;

        var fartman = Obj("fartman", x: -13f, tag: "FartMan");
        fartman.AddComponent<SpriteRenderer>();
        fartman.AddComponent<Animator>();
        fartman.AddComponent<Collider2D>().size = new Vector2(2f, 2f);
        player = fartman.AddComponent<FartMan>();
        player.enabled = false;
        player.gravity = 0.1f;
        player.fartAcceleration = 0.3f;
        player.gravityLimit = -8f;
        player.fartAccelerationLimit = 8f;
        player.xSpeed = 8f;
        player.fartMod = 0f;
        player.attackXSpeed = 10f;
        // Each base cost starts equal to the current cost it goes with: 0.25 for a fart and 0.5
        // for an attack.
        player.baseFartCost = player.fartCost = 0.25f;
        player.bastFartAttackCost = player.fartAttackCost = 0.5f;
        player.fartRateLimit = 10;
        player.startInvincibleLife = 60;
        player.yLimit = 9f;
        player.reviveYLimit = 0f;
        player.bottom = -11f;
        player.attackForce = 50f;
        player.invincibleColor = new Color(1f, 0.5f, 0.5f);
        player.fartObject = fart;
        player.fartAttackParticles = attack;
        player.pointsPrefab = points;
        player.rocketShipPrefab = rocket.gameObject;
        player.sceneObject = scenery;
        player.eatSounds = new[] { new AudioClip { name = "Eat 1" }, new AudioClip { name = "Eat 2" } };
        player.fartSounds = new[] { new AudioClip { name = "Fart 1" } };

        // What the spawners make.
        FoodPrefab("Beans", "Food", 0.3f, 10).incBeans = true;
        FoodPrefab("Cheese", "Food", 0.5f, 20).incCheese = true;
        FoodPrefab("Pizza", "Food", 1f, 30).incPizza = true;
        var coin = FoodPrefab("Coin", "Coin", 0f, 0);
        coin.isCoin = true;
        // This overrides the speed of 2 that FoodPrefab gives every food.
        coin.xSpeed = 0f;
        EnemyPrefab("Flying Vulture", 100);
        EnemyPrefab("Plane", 200);
        EnemyPrefab("Blimp", 300).invulnerable = true;
        EnemyPrefab("Grim Reaper", 500).instantKill = true;
        Prefab("Power Up", "PowerUp").AddComponent<PowerUp>().points = 50;
        Kind(Prefab("Heart", "PowerUp"), 50).Heart = true;
        Kind(Prefab("Stamina Pill", "PowerUp"), 50).StaminaPill = true;
        Kind(Prefab("Food Magnet", "PowerUp"), 50).FoodMagnet = true;
        Kind(Prefab("2X Multiplier", "PowerUp"), 50).X2Multiplier = true;
        Kind(Prefab("Laxitive Bottle", "PowerUp"), 50).Laxative = true;
        Kind(Prefab("Pepper", "PowerUp"), 50).Invincibility = true;
        Kind(Prefab("Gold Magnet", "PowerUp"), 50).GoldMagnet = true;
        Kind(Prefab("Rocket", "PowerUp"), 50).Rocket = true;
        Kind(Prefab("Tombstone", "PowerUp"), 50).Tombstone = true;
        // These lookups need the prefabs made above. A name not yet made throws
        // KeyNotFoundException.
        foreach (var name in new[] { "Food Magnet", "2X Multiplier", "Laxitive Bottle", "Pepper", "Gold Magnet", "Rocket", "Tombstone" })
            Resources.Add(name, prefabs[name]);
        Resources.Add("fartman purple", Prefab("fartman purple", collider: false));
        Resources.Add("fartman green", Prefab("fartman green", collider: false));

        objectSpawner = Obj("ObjectSpawner", x: 18f).AddComponent<ObjectSpawner>();
        objectSpawner.player = fartman;
        objectSpawner.upLimit = 9f;
        objectSpawner.bottomLimit = -8f;
        objectSpawner.spawnXInc = 6f;
        // Coin is listed twice, so two of the ten entries are the same prefab. Each name must
        // already be in prefabs.
        objectSpawner.objectsToSpawn = new[] { "Beans", "Cheese", "Pizza", "Coin", "Coin", "Flying Vulture", "Plane", "Blimp", "Grim Reaper", "Power Up" }
            .Select(n => prefabs[n]).ToArray();

        generator = Obj("Object Generator", tag: "Spawner").AddComponent<ObjectGenerator>();
        // The five generator arrays are parallel. Index 0 is the coin, made at (30, 2), and index
        // 1 is the beans, made at (40, -2). Each has a time of 600, a timeMod of 0 and a
        // timeModInc of 30.
        generator.objectToMake = new[] { prefabs["Coin"], prefabs["Beans"] };
        generator.timeToMakeObjects = new[] { 600, 600 };
        generator.spawnPos = new[] { new Vector3(30f, 2f, 0f), new Vector3(40f, -2f, 0f) };
        generator.timeMod = new[] { 0f, 0f };
        generator.timeModInc = new[] { 30f, 30f };

        // The starting sky is kept out of skyPrefabs. GuiManager gets it separately below, both as
        // a prefab and as a placed copy.
        var startingSky = SkyPiece("Starting Sky");
        SkyPiece("Sky Clouds");
        SkyPiece("Sky Stars");
        skyGenerator = Obj("Sky Generator", x: 64f).AddComponent<SkyGenerator>();
        skyGenerator.skyPrefabs = new[] { prefabs["Sky Clouds"], prefabs["Sky Stars"] };

        // The HUD.
        var hud = Panel("HUD Canvas");
        // These are six hearts under the HUD, named Heart 1 to Heart 6, and all hidden at first.
        var hearts = Enumerable.Range(1, 6).Select(i => Obj("Heart " + i, hud, active: false)).ToArray();
        foreach (var heart in hearts) heart.AddComponent<Image>();
        // The score and coin labels have no parent, so hiding the HUD panel does not hide them.
        var score = Label("Score Text", "Score: 0", active: false);
        var coins = Label("Coins Text", "Coins: 0", active: false);
        var staminaBar = Obj("Stamina Bar");
        var slider = staminaBar.AddComponent<Slider>();
        // The labels are in the order 3, 2, 1, so index 0 is the 3 label.
        var startingText = new[] { "3", "2", "1" }.Select(t => Label("Starting Text " + t, t, active: false).gameObject).ToArray();
        var faster = Label("Faster Text", "Faster!", active: false).gameObject;
        var keepFarting = Label("Keep Farting Text", "Keep farting!", active: false).gameObject;
        var died = Label("Died Text", "You died!", active: false).gameObject;
        var looted = Label("Looted Text", "", active: false).gameObject;
        var gameOverText = Label("Game Over Text", "Game Over", active: false).gameObject;
        player.hearts = hearts;

        // The menus.
        var menu = Panel("Main Menu Canvas", active: true);
        mainMenu = menu.AddComponent<MainMenu>();
        // The shop starts active but is placed at y = -12, below its bottom of -11.
        var shop = Panel("Gift Shop Panel", active: true, y: -12f);
        giftShop = shop.AddComponent<GiftShop>();
        giftShop.yLimit = 0f;
        giftShop.bottom = -11f;
        giftShop.ySpeed = 24f;
        giftShop.mainMenu = menu;
        mainMenu.giftShop = shop;
        var online = Panel("Online Menu");
        var login = Panel("Online Login");
        var register = Panel("Online Register");
        mainMenu.buttons = new[]
        {
            MenuButton("Play", menu, 1).gameObject,
            MenuButton("Gift Shop", menu, 2).gameObject,
            Button("Leaderboard", menu, gui.showLeaderboard),
            Button("Online", menu, () => { gui.turnOnGameSparksMenu(); menu.SetActive(false); }),
            Button("Rate", menu, gui.turnOnReviewCanvas),
            Button("Remove Ads", menu, gui.turnOnRemoveAds),
        };
        Button("Login", online, gui.turnOnGameSparksLogin);
        Button("Register", online, gui.turnOnGameSparksRegister);
        // All three Back buttons share one name. Click takes the first active one, in the order
        // online, login, register, and then the shop's Back that is added next.
        foreach (var panel in new[] { online, login, register }) Button("Back", panel, gui.returnToMainMenu);

        // This uses selection 1, the same number as Play.
        MenuButton("Back", shop, 1, false);
        giftShop.CoinsInBankText = Label("Coins In Bank", "", shop, false).gameObject;
        // The gifts use selections 0, 1, 2 and 7. Selections 1 and 2 also decide whether an item
        // tracks hearts or stamina.
        Gift(shop, "Food Magnet", 0, "Food Magnet", true, "Pulls food to you");
        Gift(shop, "Heart", 1, "Heart#1", false, "One more life each run", true);
        Gift(shop, "Stamina", 2, "StaminaPill#1", false, "More fart power each run", true);
        Gift(shop, "Green Outfit", 7, "GreenOutfit", false, "A green outfit");

        var over = Panel("Game Over Menu");
        gameOverMenu = over.AddComponent<GameOverMenu>();
        gameOverMenu.reviveMod = 1;
        // The Revive and Rate menu buttons use selections 3 and 4, and all four buttons start
        // hidden.
        gameOverMenu.buttons = new[]
        {
            Button("Retry", over, gameOverMenu.restartGame, false),
            Button("Main Menu", over, gameOverMenu.backToMainMenu, false),
            MenuButton("Revive", over, 3, false).gameObject,
            MenuButton("Rate", over, 4, false).gameObject,
        };
        gameOverMenu.extraGameOverPanel = Panel("Extra Game Over Panel", over);
        var review = gameOverMenu.reviewPanel = Panel("Review Panel", over);
        Button("Rate Us", review, gameOverMenu.gotoReviewPage);
        Button("Not Now", review, () => { review.SetActive(false); gameOverMenu.turnOn(); });
        gameOverMenu.gameOverText = gameOverText;
        gameOverMenu.lootText = looted;
        gameOverMenu.diedText = died;
        gameOverMenu.mainMenu = menu;
        gameOverMenu.giftShopMenu = shop;

        var window = Panel("Game Over Window");
        var revive = Panel("Revive Canvas");
        Button("Watch Ad", revive, gui.showRewardAd);
        Button("Revive For Coins", revive, () => { gameOverMenu.reviveFartMan(true); gui.turnOffReviveCanvas(); });
        Button("No Thanks", revive, () => { gui.turnOffReviveCanvas(); gui.turnOnGameOverWindow(); });
        var reviewCanvas = Panel("Review Canvas");
        Button("Close", reviewCanvas, gui.turnOffReviewCanvas);
        var removeAds = Panel("Remove Ads Canvas");
        Button("Close", removeAds, gui.turnOffRemoveAds);
        var thanks = Panel("Thanks Canvas");
        Button("Close", thanks, gui.turnOffThanksCanvas);
        var watchAd = Panel("Watch Ad Panel");
        Button("Watch", watchAd, gui.showCoinAd);
        Button("Close", watchAd, gui.turnOffAdPanel);

        // GuiManager's inspector fields.
        gui.FartMan = fartman;
        gui.myFartMan = player;
        gui.staminaBar = staminaBar;
        gui.staminaBarSlider = slider;
        gui.spawner = generator.gameObject;
        gui.scoreTextObject = score.gameObject;
        gui.coinsTextObject = coins.gameObject;
        gui.scoreText = score;
        gui.coinText = coins;
        gui.startingText = startingText;
        gui.fasterTextObject = faster;
        gui.keepFartingText = keepFarting;
        gui.DiedText = died;
        gui.lootedText = looted;
        gui.gameHUDCanvas = hud;
        gui.mainMenuObject = menu;
        gui.gameOverMenu = over;
        gui.gameOverWindow = window;
        gui.reviveCanvas = revive;
        gui.reviewCanvas = reviewCanvas;
        gui.removeAdCanvas = removeAds;
        gui.thanksForWatchingCanvas = thanks;
        gui.watchAdPanel = watchAd;
        gui.gameSparksMenu = online;
        gui.gameSparksLogin = login;
        gui.gameSparksRegister = register;
        gui.backgroundColors = new[] { new Color(0.5f, 0.8f, 1f), new Color(1f, 0.6f, 0.3f), new Color(0.1f, 0.1f, 0.3f) };
        // ToArray makes the three prefabs once, here. Left lazy, each pass over the sequence would
        // make and register them again.
        gui.sceneObjectPrefabs = new[] { "Hills", "City", "Moon" }.Select(n => { var p = Prefab(n, collider: false); p.AddComponent<Animator>(); return p; }).ToArray();
        gui.skySprites = new[] { new Sprite { name = "Day Sky" }, new Sprite { name = "Dusk Sky" }, new Sprite { name = "Night Sky" } };
        // There are seven entries, alternating Heart and Stamina Pill, starting and ending with
        // Heart.
        gui.powerups = new[] { "Heart", "Stamina Pill", "Heart", "Stamina Pill", "Heart", "Stamina Pill", "Heart" }.Select(n => prefabs[n]).ToArray();
        // Only slot 0 holds a prefab; slots 1 and 2 stay null.
        gui.costumes = new[] { Prefab("fartman plain", collider: false), null, null };
        gui.dieSound = new AudioClip { name = "Die" };
        // The start positions are read after the camera, spawner and sky generator have been
        // placed: (0, 0, -10), (18, 0, 0) and (64, 0, 0).
        gui.cameraStartPos = camera.transform.position;
        gui.objectSpawnerStartPos = objectSpawner.transform.position;
        gui.skySpawnerStartPos = skyGenerator.transform.position;
        gui.startingSkyPrefab = startingSky;
        // Instantiate runs the clone's Awake at once. The clone is placed at gui.startingSkyPos, a
        // field this method does not set.
        gui.startingSky = UnityEngine.Object.Instantiate(startingSky, gui.startingSkyPos, Quaternion.identity);
        gui.skySpawner = skyGenerator.gameObject;
        gui.objectSpawner = objectSpawner.gameObject;
        gui.milesIncLimit = 60;
        gui.milesIncAmount = 0.1f;
        gui.leaderboard = GPGSIds.leaderboard_worlds_greatest_farters;
    }

    /// <summary>A gift of the shop: its button, price, tag, image and description in one group,
    /// and for a heart or stamina gift the button that buys more of it once it is open.</summary>
    void Gift(GameObject shop, string name, int selection, string unlock, bool forFood, string description, bool withItem = false)
    {
        var group = Obj(name + " Group", shop, active: false);
        var tag = Label(name + " Tag", "Gift", group);
        tag.gameObject.AddComponent<TextObjectScript>();
        var image = Obj(name + " Image", group);
        image.AddComponent<Image>();
        var about = Label(name + " Description", description, group, false).gameObject;
        // The local function closes over group, tag, image and about, so the gift and its item
        // share them.
        menuButton Make(string buttonName, bool active)
        {
            var m = MenuButton(buttonName, group, selection, active);
            m.makePurchase = true;
            m.unlockString = unlock;
            m.forFood = forFood;
            m.priceButtonText = true;
            // The price label is a child of the button itself.
            m.menuText = Label(buttonName + " Price", "Coins", m.gameObject);
            m.menuTextObject = m.menuText.gameObject;
            // priceText is the group's Gift tag, not the price label made above.
            m.priceText = tag.gameObject;
            m.giftObject = image;
            m.descriptionText = about;
            m.openGiftSprite = new Sprite { name = name + " Open" };
            return m;
        }
        var gift = Make(name + " Gift", true);
        if (withItem)
        {
            // The item button starts hidden and costs 50 coins.
            var item = Make(name + " Item", false);
            item.isBuyWithCoins = true;
            item.itemPrice = 50;
            // Heart uses selection 1 and Stamina uses 2, so any other selection tracks neither.
            item.trackHearts = selection == 1;
            item.trackStamina = selection == 2;
            gift.buyWithCoinsButton = item.gameObject;
        }
    }
}
