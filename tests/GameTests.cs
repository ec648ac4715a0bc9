/*
 * Runs the game end to end under xUnit. Each test builds a scene over its own temporary save
 * folder, advances the engine a frame or some seconds at a time, feeds mouse, key and button
 * input, and then asserts on the GUI manager, the player, the menus and the .txt save files. The
 * helpers build on each other: Open builds and settles the scene, Click presses a named button and
 * steps one frame, and Play clicks Play and waits out the countdown. Put, Meet, Fall and GiveUp
 * then stage pickups, hits and deaths next to the player. Engine state is static, so tests run one
 * at a time, and Dispose checks the engine's exception count after each test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example program does, from a fresh save folder, drives its
/// frames and input, and checks what a job leaves behind; no script may throw.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Each test gets its own folder, because xUnit builds a new instance for every fact. Save
    /// files therefore never carry over between tests, and Dispose deletes the folder with
    /// everything in it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("game-test-").FullName;
    /// <summary>
    /// Each Open replaces this scene, so the Gui, Player and Over shortcuts always read the most
    /// recently built one.
    /// </summary>
    GameScene scene;

    GuiManager Gui { get { return scene.gui; } }
    FartMan Player { get { return scene.player; } }
    GameOverMenu Over { get { return scene.gameOverMenu; } }

    /// <summary>
    /// Every fact starts from a built scene at the main menu, with the first-start save files
    /// already written, because Open runs before the test body.
    /// </summary>
    public GameTests()
    {
        Open();
    }

    public void Dispose()
    {
        // The folder is deleted before the exception check, so the temporary directory is removed
        // even when that assert fails.
        Directory.Delete(folder, true);
        Assert.Equal(0, Engine.Exceptions);
    }

    /// <summary>Starts the game; the object spawner's random spawns are moved out of reach, so
    /// that a test meets only what it puts in the player's way.</summary>
    void Open()
    {
        // Build reads and writes the save files in this folder. Files written by Save before a
        // later Open therefore take effect, and purchases made in one build are still there after
        // the next.
        scene = GameScene.Build(folder);
        Engine.Step();
        // Both the base and the current spawn X are set to 1e6, far beyond anywhere a test moves
        // the player.
        scene.objectSpawner.baseSpawnX = scene.objectSpawner.spawnX = 1e6f;
    }

    void Click(string button)
    {
        // A false result from scene.Click fails the test, with the button's name as the assert
        // message. The frame step that follows lets the button's effects show before the next
        // assert.
        Assert.True(scene.Click(button), button);
        Engine.Step();
    }

    void Play()
    {
        Click("Play");
        // The countdown takes three one-second steps. Waiting 3.05 s clears it with a little
        // slack, so the player is enabled when Play returns.
        Engine.Run(3.05f);
        Assert.True(Player.enabled);
    }

    /// <summary>Keeps the player level, so that a long test does not end by a fall.</summary>
    void Hover()
    {
        // With no gravity and no jump force the player neither sinks nor rises, so Player.bottom
        // is not crossed during long runs.
        Player.gravity = 0f;
        Player.jumpForce = 0f;
    }

    GameObject Put(string prefab, float dx = 0f, float dy = 0f)
    {
        // Copies the named prefab to the player's position, shifted by dx and dy, with z always 0.
        return UnityEngine.Object.Instantiate(scene.prefabs[prefab], Player.transform.position + new Vector3(dx, dy, 0f), Quaternion.identity);
    }

    void Meet(string prefab)
    {
        Put(prefab);
        // One frame after placing the object on the player lets the touch take effect, so pickups,
        // hits and score are already counted when Meet returns.
        Engine.Step();
    }

    /// <summary>Drops the player below the bottom: the run ends.</summary>
    void Fall()
    {
        // Moves the player one unit below bottom and keeps x. The tests expect gameOver to be set
        // and the death screens up once these two frames have run.
        Player.transform.position = new Vector3(Player.transform.position.x, Player.bottom - 1f, 0f);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>After a death: the revive canvas's No Thanks, then the game-over menu's buttons.</summary>
    void GiveUp()
    {
        // The revive offer is not shown on every death. After an ad revive, the next fall opens
        // the game-over window directly, so No Thanks is clicked only when the canvas is up.
        if (Gui.reviveCanvas.activeSelf) Click("No Thanks");
        // Three seconds is the wait after which FallingEnds… finds every game-over button active.
        Engine.Run(3f);
        // The review panel comes only on some plays (2, 5 and 8 in the last test), and it is
        // dismissed when it shows.
        if (Over.reviewPanel.activeSelf) Click("Not Now");
    }

    int Saved(string name)
    {
        // Each save key is a file named after the key with a .txt extension and holds an integer.
        // int.Parse throws on a damaged file, which fails the test.
        return int.Parse(File.ReadAllText(Path.Combine(folder, name + ".txt")));
    }

    void Save(string name, string value)
    {
        // Used before Open to seed a save value or to damage one.
        File.WriteAllText(Path.Combine(folder, name + ".txt"), value);
    }

    static bool Said(string line)
    {
        // Only an exact whole-line match counts; a printed line that merely starts with the text
        // does not.
        return Engine.Printed.Contains(line);
    }

    [Fact]
    public void FirstStartWritesTheSaveFilesAndOwnedGiftsSetTheStart()
    {
        var files = Directory.GetFiles(folder, "*.txt").Select(Path.GetFileNameWithoutExtension).ToList();
        // A first start writes 32 save files. Every one of them holds 0 except GiftShopCoinMod,
        // which holds 1.
        Assert.Equal(32, files.Count);
        Assert.Contains("StaminaPill#10", files);
        Assert.All(files, f => Assert.Equal(f == "GiftShopCoinMod" ? 1 : 0, Saved(f)));
        Assert.Equal(3, Gui.startingLife);
        Assert.Equal(1, Gui.startingStaminaPills);

        // Two hearts and one pill owned: starting life 3 + 2 = 5 and pills 1 + 1 = 2, as the
        // asserts check after the rebuild.
        Save("Heart#1", "1");
        Save("Heart#2", "1");
        Save("StaminaPill#1", "1");
        Save("Rocket", "1");
        Open();
        Assert.Equal(5, Gui.startingLife);
        Assert.Equal(2, Gui.startingStaminaPills);
        // An owned Rocket fills slot 5 of powerups with the Rocket prefab.
        Assert.Same(scene.prefabs["Rocket"], Gui.powerups[5]);
        Play();
        Assert.Equal(5, Player.life);
        // Two starting pills give the run a fart power of 2 instead of 1.
        Assert.Equal(2f, Player.fartPower);
    }

    [Fact]
    public void PlayCountsDownThenLetsThePlayerFly()
    {
        Click("Play");
        Assert.False(scene.mainMenu.gameObject.activeSelf);
        Assert.True(Gui.gameHUDCanvas.activeSelf);
        Assert.True(Gui.gameStarted);
        // One more countdown text shows each second (1, 2, then 3), and the player stays disabled
        // the whole time.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i + 1, Gui.startingText.Count(t => t.activeSelf));
            Assert.False(Player.enabled);
            Engine.Run(1f);
        }
        // After the three seconds, one more frame enables the player and hides every countdown
        // text.
        Engine.Step();
        Assert.True(Player.enabled);
        Assert.DoesNotContain(Gui.startingText, t => t.activeSelf);
        Assert.Equal(3, Player.life);
        Assert.Equal(1f, Player.fartPower);
    }

    [Fact]
    public void HoldingTheLeftButtonLiftsAndSpendsPowerAndLettingGoFalls()
    {
        Play();
        var start = Player.transform.position;
        float camera = Camera.main.transform.position.x, spawner = scene.objectSpawner.transform.position.x;
        int score = Gui.score;
        // Holding button 0 for one second lifts the player more than 2 units and drops power from
        // 1 to 0.75.
        Program.Hold(0, 1f);
        Assert.True(Player.transform.position.y > start.y + 2f);
        Assert.Equal(0.75f, Player.fartPower, 2);
        // After release, farting stops within a second, and during the next second the player
        // sinks.
        Engine.Run(1f);
        Assert.False(Player.farting);
        var y = Player.transform.position.y;
        Engine.Run(1f);
        Assert.True(Player.transform.position.y < y);
        // These deltas cover the whole span from start: the hold plus two released seconds. Score
        // rises by 14 to 16, and the player, camera and spawner each move 24 units right, so all
        // three stay in step.
        Assert.InRange(Gui.score - score, 14, 16);
        Assert.Equal(24f, Player.transform.position.x - start.x, 1);
        Assert.Equal(24f, Camera.main.transform.position.x - camera, 1);
        Assert.Equal(24f, scene.objectSpawner.transform.position.x - spawner, 1);

        // Held on with an empty meter, no new fart starts.
        Hover();
        // Hover comes first, so the half-second hold cannot end the run by a fall.
        Player.fartPower = 0f;
        Program.Hold(0, 0.5f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<GasCloud>());
    }

    [Fact]
    public void TheRightButtonAttacksUntilLetGo()
    {
        Play();
        // SetMouseButton keeps the right button down across frames, so the attack state can be
        // read while the button is still held.
        Input.SetMouseButton(1, true);
        Engine.Run(0.5f);
        Assert.True(Player.fartAttacking);
        Assert.True(Player.fartPower < 1f);
        Input.SetMouseButton(1, false);
        Engine.Step();
        Assert.False(Player.fartAttacking);
    }

    [Fact]
    public void FoodGivesPowerAndPointsAndCoinsCount()
    {
        Play();
        // From 0.2, cheese adds 0.5 (to 0.7) and 20 points. Pizza then brings power to 1, the
        // limit at the start of a run.
        Player.fartPower = 0.2f;
        int score = Gui.score;
        Meet("Cheese");
        Assert.Equal(0.7f, Player.fartPower, 3);
        Assert.Equal(1, Gui.cheeseEaten);
        Assert.Equal(score + 20, Gui.score);
        Meet("Pizza");
        Assert.Equal(1f, Player.fartPower);
        Meet("Coin");
        Assert.Equal(1, Gui.coins);
        // With X2Multiplier on, a coin counts double: 1 + 2 = 3.
        Player.X2Multiplier = true;
        Meet("Coin");
        Assert.Equal(3, Gui.coins);
        Assert.True(Said("[sound] Coin Pickup"));
        Assert.True(Said("[sound] Eat 1"));
    }

    [Fact]
    public void TimedPowerUpsWorkUntilTheirTimerEnds()
    {
        Play();
        Hover();
        Meet("Food Magnet");
        // The pepper's effect shows up below as Invincibility.
        Meet("Pepper");
        Assert.True(Player.foodMagnet);
        // Beans placed 9 units above are eaten within a second while the magnet is on, even though
        // hovering keeps the player level.
        Put("Beans", 0f, 9f);
        Engine.Run(1f);
        Assert.Equal(1, Gui.beansEaten);
        // While invincible, the player kills a plane on touch and life stays at 3.
        var plane = Put("Plane").GetComponent<Enemy>();
        Engine.Step();
        Assert.True(plane.isDead);
        Assert.Equal(3, Player.life);
        // About 20.5 s after pickup, both the magnet and the invincibility have run out.
        Engine.Run(19.5f);
        Assert.False(Player.foodMagnet);
        Assert.False(Player.Invincibility);
    }

    [Fact]
    public void HeartPillAndRocketRide()
    {
        Play();
        Hover();
        // A heart adds one life, 3 to 4. A stamina pill then raises both the limit and the power
        // to 2.
        Meet("Heart");
        Assert.Equal(4, Player.life);
        Meet("Stamina Pill");
        Assert.Equal(2f, Player.fartPowerLimit);
        Assert.Equal(2f, Player.fartPower);
        var x = Player.transform.position.x;
        // During the rocket ride the sprite is hidden and the player travels more than 39 units in
        // 2 s. By 4.1 s the ride has ended and the RocketShip is gone, and afterwards the player
        // still moves right each frame.
        Meet("Rocket");
        Assert.True(Player.rocketOn);
        Assert.False(Player.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(2f);
        Assert.True(Player.transform.position.x > x + 39f);
        Engine.Run(2.1f);
        Assert.False(Player.rocketOn);
        Assert.True(Player.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(UnityEngine.Object.FindObjectOfType<RocketShip>());
        x = Player.transform.position.x;
        Engine.Step();
        Assert.True(Player.transform.position.x > x);
    }

    [Fact]
    public void EnemiesHurtKillOrArePunched()
    {
        Play();
        Hover();
        // The first plane costs a life, 3 to 2. At 1.1 s the player is still invincible and
        // flickers, as the changing alpha shows, so a second plane costs nothing. One more second
        // ends the invincibility.
        Meet("Plane");
        Assert.Equal(2, Player.life);
        Engine.Run(1.1f);
        Assert.True(Player.isInvincible);
        var alpha = Player.GetComponent<SpriteRenderer>().color.a;
        Meet("Plane");
        Assert.NotEqual(alpha, Player.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(2, Player.life);
        Engine.Run(1f);
        Assert.False(Player.isInvincible);

        // The attack button is held a frame before the vulture is placed, so the touch lands as a
        // punch. The vulture dies, shows its dead sprite, gives 100 or 101 points and then rises.
        Input.SetMouseButton(1, true);
        Engine.Step();
        var vulture = Put("Flying Vulture");
        int score = Gui.score;
        Engine.Step();
        Input.SetMouseButton(1, false);
        var enemy = vulture.GetComponent<Enemy>();
        Assert.True(enemy.isDead);
        Assert.Equal(1, Gui.birdsPunched);
        Assert.InRange(Gui.score, score + 100, score + 101);
        Assert.Same(enemy.deadSprite, vulture.GetComponent<SpriteRenderer>().sprite);
        var y = vulture.transform.position.y;
        Engine.Run(0.2f);
        Assert.True(vulture.transform.position.y > y);
        Assert.True(Said("[sound] Punch"));

        // The extra second ends the invincibility from the punch frame. The Grim Reaper then takes
        // every remaining life, 2 to 0.
        Engine.Run(1f);
        Meet("Grim Reaper");
        Assert.Equal(0, Player.life);
    }

    [Fact]
    public void SpawnersMakeObjectsAndTheSkyGoesOn()
    {
        // Owning these seven gifts makes a random Power Up turn out as exactly one of their seven
        // kinds, and never a Heart or a Stamina Pill.
        Save("Food Magnet", "1");
        Save("2X Multiplier", "1");
        Save("Laxitive", "1");
        Save("Pepper", "1");
        Save("Golden Magnet", "1");
        Save("Rocket", "1");
        Save("Tombstone", "1");
        Open();
        Play();
        Hover();
        var music = GameObject.Find("Game Music").GetComponent<AudioSource>();
        float pitch = music.pitch;
        // With both make-object times at 5 and spawnerTime reset, ten frames are expected to reach
        // a speed-up: speedMod 2, music pitch +0.5 and timeMod[0] at 30.
        scene.generator.timeToMakeObjects = new[] { 5, 5 };
        scene.generator.spawnerTime = 0;
        Engine.Run(10 * Time.deltaTime);
        Assert.Equal(2f, scene.generator.speedMod);
        Assert.Equal(pitch + 0.5f, music.pitch);
        Assert.Equal(30f, scene.generator.timeMod[0]);
        Assert.True(Gui.isGettingFaster);

        var spawner = scene.objectSpawner;
        // A spawn point one unit ahead of the spawner makes it create an object within 0.2 s and
        // move spawnX on by spawnXInc.
        float first = spawner.spawnX = spawner.transform.position.x + 1f;
        Engine.Run(0.2f);
        Assert.NotNull(spawner.myObject);
        Assert.Equal(first + spawner.spawnXInc, spawner.spawnX);

        // Placed at x 1000, far from the player, so only the power-up's choice of type is
        // observed.
        var power = UnityEngine.Object.Instantiate(scene.prefabs["Power Up"], new Vector3(1000f, 0f, 0f), Quaternion.identity).GetComponent<PowerUp>();
        Engine.Step();
        Assert.False(power.Heart || power.StaminaPill);
        Assert.Equal(1, new[] { power.FoodMagnet, power.X2Multiplier, power.Laxative, power.Invincibility, power.GoldMagnet, power.Rocket, power.Tombstone }.Count(b => b));

        // The sky generator starts at x 64 and moves on by another 64 within 2.5 s, leaving two
        // SkyGroup objects. Changing skySpriteIndex reskins all of them within a frame.
        Assert.Equal(64f, scene.skyGenerator.transform.position.x);
        Engine.Run(2.5f);
        Assert.Equal(128f, scene.skyGenerator.transform.position.x);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<SkyGroup>().Length);
        Gui.skySpriteIndex = 2;
        Engine.Step();
        Assert.All(UnityEngine.Object.FindObjectsOfType<SkyGroup>(), s => Assert.Same(Gui.skySprites[2], s.GetComponent<SpriteRenderer>().sprite));
    }

    [Fact]
    public void PassingASpeedLevelSpeedsUpAndChangesTheScene()
    {
        Play();
        var music = GameObject.Find("Game Music").GetComponent<AudioSource>();
        float pitch = music.pitch;
        // A score one past nextSpeedLevel triggers a level. It brings speedMod 5, fartMod 0.01,
        // pitch +0.25, the faster text, sky index 1, and scenery using the sprite of
        // sceneObjectPrefabs[1].
        Gui.score = Gui.nextSpeedLevel + 1;
        Engine.Step();
        Assert.Equal(5f, Player.speedMod);
        Assert.Equal(0.01f, Player.fartMod, 4);
        Assert.Equal(pitch + 0.25f, music.pitch);
        Assert.True(Gui.fasterTextObject.activeSelf);
        Assert.Equal(1, Gui.skySpriteIndex);
        Assert.Same(Gui.sceneObjectPrefabs[1].GetComponent<SpriteRenderer>().sprite, GameObject.FindGameObjectWithTag("Scenery").GetComponent<SpriteRenderer>().sprite);
        // The next level is then set at least score + 2999 ahead.
        Assert.True(Gui.nextSpeedLevel >= Gui.score + 3000 - 1);
    }

    [Fact]
    public void FallingEndsTheRunWithTheReviveOfferFirstThenTheGameOverMenu()
    {
        Play();
        // The first death hides the player, plays the scream and offers the revive canvas.
        Fall();
        Assert.True(Gui.gameOver);
        Assert.True(Gui.DiedText.activeSelf);
        Assert.True(Gui.lootedText.activeSelf);
        Assert.True(Gui.reviveCanvas.activeSelf);
        Assert.False(Player.gameObject.activeSelf);
        Assert.True(Said("[sound] Fartman Scream"));

        // The ad revives the player, who is back 4 s later. The next death skips the offer and
        // opens the game-over window, whose buttons are all active after 3 s, with one play
        // counted.
        Click("Watch Ad");
        Engine.Run(4f);
        Fall();
        Assert.False(Gui.reviveCanvas.activeSelf);
        Assert.True(Gui.gameOverWindow.activeSelf);
        Engine.Run(3f);
        Assert.Equal(1, Over.numOfTimesPlayed);
        Assert.All(Over.buttons, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void TheAdOrCoinsReviveThePlayerAndStopRevivalRestoresThreeLives()
    {
        Play();
        // Revive For Coins takes 4 of the 7 coins, leaving 3.
        Gui.coins = 7;
        Fall();
        Click("Revive For Coins");
        Assert.Equal(3, Gui.coins);
        Assert.True(Player.revive);
        Assert.False(Gui.reviveCanvas.activeSelf);
        // After 4 s the revive state is over, and the run carries on with three lives.
        Engine.Run(4f);
        Assert.False(Player.revive);
        Assert.Equal(3, Player.life);
        Assert.True(Gui.gameStarted);

        Fall();
        GiveUp();
        Click("Retry");
        Engine.Run(3.05f);
        // After a Retry the ad revive is offered again. It prints an ad request line and leaves
        // the 7 run coins untouched.
        Gui.coins = 7;
        Fall();
        Click("Watch Ad");
        Assert.True(Said("[ad] rewardedVideo"));
        Assert.True(Player.revive);
        Assert.False(Gui.reviveCanvas.activeSelf);
        Assert.Equal(7, Gui.coins);
    }

    [Fact]
    public void RetryBanksAndStartsAgainAndMainMenuBanksPostsAndShowsTheMenu()
    {
        Play();
        // Retry banks the 12 run coins into Gold Coins, posts one score of 40 to 42, clears the
        // run coins and restarts with three lives.
        Gui.coins = 12;
        Gui.score = 40;
        Fall();
        GiveUp();
        Click("Retry");
        Assert.Equal(12, Gui.coinsInBank);
        Assert.Equal(12, Saved("Gold Coins"));
        Assert.Equal(0, Gui.coins);
        Assert.True(Gui.gameHUDCanvas.activeSelf);
        Assert.InRange(Social.Scores.Single().score, 40, 42);
        Assert.False(Gui.gameOver);
        Engine.Run(3.05f);
        Assert.True(Player.enabled);
        Assert.Equal(3, Player.life);

        // The second run's 5 coins bring the bank to 17 on Main Menu, and 77 to 79 is posted to
        // the leaderboard named in GPGSIds.
        Gui.coins = 5;
        Gui.score = 77;
        Fall();
        GiveUp();
        // Rate opens a store link, which is checked only by its prefix.
        Click("Rate");
        Assert.Contains(Engine.Printed, l => l.StartsWith("[url] https://play.google.com/store/apps/details?id="));
        Click("Main Menu");
        Assert.Equal(17, Saved("Gold Coins"));
        Assert.Equal(GPGSIds.leaderboard_worlds_greatest_farters, Social.Scores.Last().board);
        Assert.InRange(Social.Scores.Last().score, 77, 79);
        Assert.True(scene.mainMenu.gameObject.activeSelf);
        Assert.All(scene.mainMenu.buttons, b => Assert.True(b.activeSelf));
        Assert.False(Over.gameObject.activeSelf);
    }

    [Fact]
    public void TheGiftShopSlidesUpSellsGiftsAndEscapeBringsTheMenuBack()
    {
        // With 800 in the bank, the shop slides to y 0 within a second and shows the coin count.
        Gui.coinsInBank = 800;
        Click("Gift Shop");
        Engine.Run(1f);
        Assert.Equal(0f, scene.giftShop.transform.position.y);
        Assert.Equal("Coins: 800", scene.giftShop.CoinsInBankText.GetComponent<Text>().text);

        // The green outfit costs 100 and moves GiftShopCoinMod from 1 to 5. It is saved across
        // four files, its tag reads Bought, and costume slot 2 is filled.
        Click("Green Outfit Gift");
        Assert.Equal(700, Gui.coinsInBank);
        Assert.Equal(5, Gui.giftShopCoinMod);
        Assert.Equal(1, Saved("GreenOutfit"));
        Assert.Equal(700, Saved("Gold Coins"));
        Assert.Equal(5, Saved("GiftShopCoinMod"));
        Assert.Equal(1, Saved("GiftsBought"));
        Assert.Equal("Bought", GameObject.Find("Green Outfit Tag").GetComponent<Text>().text);
        Assert.Equal("fartman green", Gui.costumes[2]?.name);

        // Heart Gift then costs 500 and Heart Item 200 (700 to 200 to 0). The coin mod goes from 5
        // to 10 and starting life from 4 to 5.
        Click("Heart Gift");
        Assert.Equal(200, Gui.coinsInBank);
        Assert.Equal(10, Gui.giftShopCoinMod);
        Assert.Equal(4, Gui.startingLife);
        Click("Heart Item");
        Assert.Equal(0, Gui.coinsInBank);
        Assert.Equal(5, Gui.startingLife);
        Assert.Equal(2, Gui.giftsBought);
        Assert.False(Said("[sound] Denied"));
        // With an empty bank the Stamina Gift is refused with the Denied sound. With 1150 it goes
        // through, and Stamina Item then brings starting pills to 3.
        Click("Stamina Gift");
        Assert.Equal(0, Gui.coinsInBank);
        Assert.True(Said("[sound] Denied"));
        Gui.coinsInBank = 1150;
        Click("Stamina Gift");
        Assert.Equal(5, Gui.startingLife);
        Click("Stamina Item");
        Assert.Equal(3, Gui.startingStaminaPills);

        // Escape slides the shop away. After a second the main menu is back and none of the shop's
        // children is active.
        Input.PressKey(KeyCode.Escape);
        Engine.Run(1f);
        Assert.True(scene.mainMenu.gameObject.activeSelf);
        Assert.False(Gui.mainMenuOff);
        Assert.Equal(0, Enumerable.Range(0, scene.giftShop.transform.childCount).Count(i => scene.giftShop.transform.GetChild(i).gameObject.activeSelf));
        // The purchases survive a rebuild from the same save folder.
        Open();
        Assert.Equal(5, Gui.startingLife);
        Assert.Equal(3, Gui.startingStaminaPills);
    }

    [Fact]
    public void ANewStartKeepsTheBankTheGiftAndTheCount()
    {
        // The bank of 150 plus 9 run coins, banked on Main Menu, makes 159. The Stamina Gift then
        // costs 100, leaving 59.
        Gui.coinsInBank = 150;
        Play();
        Gui.coins = 9;
        Fall();
        GiveUp();
        Click("Main Menu");
        Click("Gift Shop");
        Engine.Run(1f);
        Click("Stamina Gift");
        Input.PressKey(KeyCode.Escape);
        Engine.Run(1f);
        // The owned gift starts each run with power and limit at 2.
        Play();
        Assert.Equal(2f, Player.fartPower);
        Assert.Equal(2f, Player.fartPowerLimit);
        // Pills picked up during a run do not last: after Retry the limit is back to 2.
        Meet("Stamina Pill");
        Meet("Stamina Pill");
        Fall();
        GiveUp();
        Click("Retry");
        Engine.Run(3.05f);
        Assert.Equal(2f, Player.fartPowerLimit);
        // After a rebuild: 59 coins, one gift counted, two starting pills, and in the shop the
        // gift button is gone while its item shows.
        Open();
        Assert.Equal(59, Gui.coinsInBank);
        Assert.Equal(1, Gui.giftsBought);
        Assert.Equal(2, Gui.startingStaminaPills);
        Click("Gift Shop");
        Engine.Run(1f);
        Assert.False(GameObject.Find("Stamina Gift") != null);
        Assert.True(GameObject.Find("Stamina Item").activeSelf);
    }

    [Fact]
    public void ARunIsReportedAndTheLeaderboardListsTheScores()
    {
        Play();
        // Two beans and a score of 1200 report beans achievement progress of 2 and the 1000-score
        // achievement at 100 on Retry.
        Meet("Beans");
        Meet("Beans");
        Gui.score = 1200;
        Fall();
        GiveUp();
        Click("Retry");
        Assert.Equal(2, Social.Achievements["ACHIEVEMENT_ID_BEANS"]);
        Assert.Equal(100, Social.Achievements["ACHIEVEMENT_ID_SCORE_1000"]);
        Engine.Run(3.05f);
        Gui.score = 300;
        Fall();
        GiveUp();
        Click("Main Menu");
        Click("Leaderboard");
        // The entries follow the header line. The 1200 run lists first and the 300 run second,
        // each matched by the score's leading digits.
        var list = Engine.Printed.SkipWhile(l => l != "[play games] leaderboard:").Skip(1).ToList();
        Assert.StartsWith("[play games]   12", list[0]);
        Assert.StartsWith("[play games]   30", list[1]);
    }

    [Fact]
    public void TheCoinAdPaysWhenWatchedAndOnlyClosesWhenSkipped()
    {
        // A preset play count, so that going back to the main menu brings up the watch-ad panel.
        Over.numOfTimesPlayed = 5;
        Play();
        Fall();
        GiveUp();
        Click("Main Menu");
        // A finished ad pays 500 into the bank and into its save file, and swaps the panel for the
        // thanks canvas, which Close shuts.
        Click("Watch");
        Assert.Equal(500, Gui.coinsInBank);
        Assert.Equal(500, Saved("Gold Coins"));
        Assert.False(Gui.watchAdPanel.activeSelf);
        Click("Close");
        Assert.False(Gui.thanksForWatchingCanvas.activeSelf);

        // A skipped ad pays nothing and closes the panel without showing thanks.
        Advertisement.NextResult = ShowResult.Skipped;
        Gui.turnOnAdPanel();
        Click("Watch");
        Assert.Equal(500, Gui.coinsInBank);
        Assert.False(Gui.watchAdPanel.activeSelf);
        Assert.False(Gui.thanksForWatchingCanvas.activeSelf);
    }

    [Fact]
    public void TheMainMenuPanelsOpenAndClose()
    {
        // Online opens its menu, and Login or Register each replace that menu. Back from either
        // returns to the main menu.
        Click("Online");
        Assert.True(Gui.gameSparksMenu.activeSelf);
        Assert.False(scene.mainMenu.gameObject.activeSelf);
        Click("Login");
        Assert.True(Gui.gameSparksLogin.activeSelf);
        Assert.False(Gui.gameSparksMenu.activeSelf);
        Click("Back");
        Assert.True(scene.mainMenu.gameObject.activeSelf);
        Assert.False(Gui.gameSparksLogin.activeSelf);
        Click("Online");
        Click("Register");
        Assert.True(Gui.gameSparksRegister.activeSelf);
        Click("Back");
        Assert.False(Gui.gameSparksRegister.activeSelf);

        // Rate and Remove Ads each open their own canvas, and Close shuts it.
        foreach (var (button, canvas) in new[] { ("Rate", Gui.reviewCanvas), ("Remove Ads", Gui.removeAdCanvas) })
        {
            Click(button);
            Assert.True(canvas.activeSelf);
            Click("Close");
            Assert.False(canvas.activeSelf);
        }
    }

    [Fact]
    public void TheSmallComponentsDoTheirPart()
    {
        // A fart cloud placed at the origin sinks below -0.9 and fades under half alpha within a
        // second, and is destroyed by about 2 s.
        var cloud = UnityEngine.Object.Instantiate(scene.prefabs["Fart Cloud"], new Vector3(0f, 0f, 0f), Quaternion.identity);
        Engine.Run(1f);
        Assert.True(cloud.transform.position.y < -0.9f);
        Assert.True(cloud.GetComponent<SpriteRenderer>().color.a < 0.5f);
        Engine.Run(1.05f);
        Assert.True(cloud == null);

        // With the mouse at the right screen edge and mid-height, MouseObject lands at world x =
        // orthographicSize × width / height, and at y 0.
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0f);
        Engine.Step();
        var pointer = UnityEngine.Object.FindObjectOfType<MouseObject>().transform.position;
        Assert.Equal(Camera.main.orthographicSize * Screen.width / Screen.height, pointer.x, 3);
        Assert.Equal(0f, pointer.y, 3);

        Play();
        Meet("Beans");
        // Beans show a points label reading 10, and the label is destroyed within about a second.
        var label = Player.myPointsText;
        Assert.Equal("10", label.GetComponent<Text>().text);
        Engine.Run(1.05f);
        Assert.True(label == null);

        // An added second GameSparksManager has its own object destroyed within a frame, and a
        // manager remains in the scene.
        var second = new GameObject("Second Manager");
        second.AddComponent<GameSparksManager>();
        Engine.Step();
        Assert.True(second == null);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameSparksManager>());
    }

    [Fact]
    public void MakePurchasePricesFoodGiftsOneStepHigherThanOtherGifts()
    {
        // The calls run in order against one bank, so each result depends on what the earlier
        // calls spent. The bank is reset to 200, then 99, before the later calls, and the refused
        // call at 99 leaves it unchanged.
        Gui.coinsInBank = 150;
        Assert.False(Gui.makePurchase(0, "Food Magnet", true, false, 0));
        Assert.True(Gui.makePurchase(7, "GreenOutfit", false, false, 0));
        Assert.False(Gui.makePurchase(1, "Heart#1", false, true, 200));
        Assert.True(Gui.makePurchase(1, "Heart#1", false, true, 150));
        Gui.coinsInBank = 200;
        Assert.True(Gui.makePurchase(0, "Food Magnet", true, false, 0));
        Gui.coinsInBank = 99;
        Assert.False(Gui.makePurchase(7, "GreenOutfit", false, false, 0));
        Assert.Equal(99, Gui.coinsInBank);
    }

    [Fact]
    public void AnEmptyOrDamagedSaveFileReadsAsZero()
    {
        // An empty value, a non-number and a partly numeric value all read as 0. That gives coins
        // 0, no extra heart on the base life of 3, and a coin mod of 0 instead of the first-start
        // 1.
        Save("Gold Coins", "");
        Save("Heart#1", "yes");
        Save("GiftShopCoinMod", "x1");
        Open();
        Assert.Equal(0, Gui.coinsInBank);
        Assert.Equal(3, Gui.startingLife);
        Assert.Equal(0, Gui.giftShopCoinMod);
    }

    [Fact]
    public void TheGameOverReviveCostsOneHundredMoreEachTimeUntilARetry()
    {
        Play();
        // Two game-over revives in a row cost 100, then 200. A Retry then resets reviveMod to 1.
        Gui.coins = 500;
        for (int price = 100; price <= 200; price += 100)
        {
            int coins = Gui.coins;
            Fall();
            GiveUp();
            Click("Revive");
            Assert.Equal(coins - price, Gui.coins);
            Assert.True(Player.revive);
            Engine.Run(4f);
        }
        Fall();
        GiveUp();
        Click("Retry");
        Assert.Equal(1, Over.reviveMod);
    }

    [Fact]
    public void AfterAGameOverReviveTheMainMenuAndTheGiftShopStillWork()
    {
        // After a game-over revive, a further death and Main Menu must leave the loot text hidden
        // and the shop able to open.
        Play();
        Fall();
        GiveUp();
        Click("Revive");
        Engine.Run(4f);
        Fall();
        GiveUp();
        Click("Main Menu");
        Assert.False(Over.lootText.activeSelf);
        Click("Gift Shop");
        Engine.Run(1f);
        Assert.True(scene.giftShop.isDisplayed);
    }

    [Fact]
    public void TheReviewPanelComesAtPlaysTwoFiveAndEightAndTheAdPanelAtFiveAndTen()
    {
        var review = new System.Collections.Generic.List<int>();
        var offers = new System.Collections.Generic.List<int>();
        // Each call to turnOnGameOverText counts as one play. With the panel cleared before each
        // call, it shows on the 2nd, 5th and 8th.
        for (int play = 1; play <= 10; play++)
        {
            Over.reviewPanel.SetActive(false);
            Gui.turnOnGameOverText();
            if (Over.reviewPanel.activeSelf) review.Add(play);
        }
        // Calling backToMainMenu with play counts 1 to 10 opens the ad panel only at 5 and 10, the
        // multiples of five in this range.
        for (int play = 1; play <= 10; play++)
        {
            Over.numOfTimesPlayed = play;
            Gui.watchAdPanel.SetActive(false);
            Over.backToMainMenu();
            if (Gui.watchAdPanel.activeSelf) offers.Add(play);
        }
        Assert.Equal(new[] { 2, 5, 8 }, review);
        Assert.Equal(new[] { 5, 10 }, offers);
    }
}
