/*
 * Runs a game's session flow, shop state and menus from one MonoBehaviour. Start seeds one save
 * file per item under persistentDataPath, then refreshGameStats reads them into ownership flags,
 * powerup and costume prefabs, starting lives, stamina pills and banked coins. startGame reveals
 * the starting texts one per second and then enables the player. Update drives each frame:
 * background colour, distance, HUD text, speed steps that change music pitch and scenery, and the
 * one-time game-over sequence. Shop checks, ad callbacks, achievement and leaderboard reporting
 * and panel toggles are public entry points, and all saving goes through writeToFile and
 * readFromFile, one integer per text file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Advertisements;
using System.IO;

public class GuiManager : MonoBehaviour {

    // Start is called before the first frame update

    //Boolean Variables
    public bool gameStarted;
    /// <summary>
    /// Update reacts to this only while gameStarted is also true, and resetPositions clears it, so
    /// a death is handled once per run.
    /// </summary>
    public bool gameOver;
    /// <summary>
    /// Ownership flags set by refreshGameStats from save files holding 1; each true flag is paired
    /// with a prefab loaded into its powerups slot.
    /// </summary>
    public  bool FoodMagnet;
    public  bool X2Multiplier;
    public  bool Laxitive;
    public  bool SuperFist;
    public bool GoldMagnet;
    /// <summary>
    /// Read from the PlayerPrefs key Heart rather than from a save file, unlike the other ownership
    /// flags.
    /// </summary>
    public bool Heart;
    public bool StaminaPill;
    public bool Rocket;
    public bool Tombstone;
    /// <summary>
    /// True only when the Remove Ads save file holds 1.
    /// </summary>
    public  bool removeAds;
    public bool mainMenuOff;

    public GUIStyle TitleText;
    public GUIStyle GameText;
    public GUIStyle HudText;
    public GameObject FartMan;
    public GameObject staminaBar;
    public Slider staminaBarSlider;
    public GameObject spawner;

    //Variables for leveling
    public float milesTraveled;
    public float bestMilesTraveled;
    /// <summary>
    /// Update adds milesIncAmount to milesTraveled whenever this counter reaches milesIncLimit
    /// during a run, then sets it back to 0; this class only resets it.
    /// </summary>
    public int milesIncCounter;
    public int milesIncLimit;
    public float milesIncAmount;

    //sounds
    public AudioClip dieSound;

    public bool Reset;
    public bool isGettingFaster;

    public Vector3 startPos;
    public Vector3 cameraStartPos;
    public Vector3 sunStartPos;
    public Vector3 skySpawnerStartPos;
    public Vector3 objectSpawnerStartPos;

    public bool canRestart = true;

    /// <summary>
    /// Update wraps colorIndex to 0 once it reaches this array's length, then paints the main
    /// camera background with that entry every frame.
    /// </summary>
    public Color[] backgroundColors;
    public int colorIndex;
    public GameObject[] spawners;
    public GameObject[] powerups;
    public GameObject[] food;
    public GameObject[] startingText;

    public int spawnerIndex;
    public int score;
    public int coins;

    public int coinsInBank;
    /// <summary>
    /// Price multiplier for gift purchases in makePurchase, read from its save file, which is
    /// created holding 1. At 1, a food gift needs 200 banked coins and a non-food gift needs 100.
    /// </summary>
    public int giftShopCoinMod;
    /// <summary>
    /// Lives for a new run: refreshGameStats sets 3 plus one per Heart#1 to Heart#9 file holding 1,
    /// so from 3 to 12.
    /// </summary>
    public  int startingLife;
    /// <summary>
    /// Set to 1 plus one per StaminaPill#1 to StaminaPill#10 file holding 1, so from 1 to 11; it
    /// sizes the stamina bar and the player's fart power limit.
    /// </summary>
    public  int startingStaminaPills;
    /// <summary>
    /// Position in startGame's countdown through startingText; 0 marks a fresh start and is
    /// restored when the countdown ends.
    /// </summary>
    public int startingTextIndex;


    //mobile shop variables
    public int costumeIndex;
    public int backgroundIndex;

    //HUD Objects
    public  bool isWeb;
    public GameObject titleObject;
    public GameObject startTextObject;
    public GameObject companyTextObject;
    public GameObject[] hudTextObjects;
    public GameObject[] hudTextPrefabs;
    public GameObject[] sceneObjectPrefabs;
    public GameObject[] costumes;
    public Text scoreText;
    public Text coinText;
    public Vector3[] hudTextPositions;
    public GameObject mainMenuObject;
    public GameObject gameOverTextObject;
    public GameObject gameOverTextPrefab;
    public GameObject fasterTextObject;
    public GameObject GameOverObject;
    public GameObject gameOverMenu;
    public GameObject DiedText;
	public GameObject lootedText;
    public GameObject GameOverText;
    public GameObject gameOverWindow;
    public GameObject scoreTextObject;
    public GameObject coinsTextObject;
    public GameObject keepFartingText;
    public Vector3 gameOverTextPos;
    
    
    public GameObject startingSky;
    public GameObject startingSkyPrefab;
    public GameObject skySpawner;
    public GameObject objectSpawner;
    public GameObject reviveCanvas;
    public GameObject reviewCanvas;
    public GameObject removeAdCanvas;
    public Vector2 startingSkyPos;

    //Achievement Vars
    public int beansEaten;
    public int pizzaEaten;
    public int cheeseEaten;
    public int birdsPunched;
    public int planesPunched;
    public int blimpsPunched;
    public int reapersPunched;

    /// <summary>
    /// Score the player must exceed for the next speed step; startGame picks 3000 to 4499 and each
    /// step adds another 3000 to 4499.
    /// </summary>
    public int nextSpeedLevel;
    public int sceneObjectIndex;

    /// <summary>
    /// Consumed by updateAchievments, which reports one item purchase and then clears it.
    /// </summary>
    public bool boughtItem;
    public bool firstItemBought;
    /// <summary>
    /// Leaderboard id passed to Social.ReportScore in UpdateLeaderboard.
    /// </summary>
    public string leaderboard;
    //gameSparks functions
    public Sprite[] skySprites;
    public int skySpriteIndex;
    public GameObject gameSparksMenu;
    
    public GameObject gameSparksRegister;
    public GameObject gameSparksLogin;
    public FartMan myFartMan;
    /// <summary>
    /// Copy of startingStaminaPills taken by incStaminaBar to size the bar.
    /// </summary>
    public int staminaSuppositories;
    public GameObject gameHUDCanvas;
    public int lives;
    public bool hasBeenRevived;
    public GameObject thanksForWatchingCanvas;
    public GameObject watchAdPanel;
    public GameObject reaper;
    public int giftsBought;
    void Start()
    {
        // Logs the full path of one save file, showing where persistentDataPath points on the
        // device.
        Debug.Log(Application.persistentDataPath + "/Food Magnet.txt");
        
        
        // Seeds every save file this class reads so later readFromFile calls find them; each
        // starts at 0 except GiftShopCoinMod, which starts at 1. Existing files are left
        // untouched.
        if(!File.Exists(Application.persistentDataPath + "/Food Magnet.txt"))
        {
            writeToFile("Food Magnet", 0);
        }
      
        if(!File.Exists(Application.persistentDataPath + "/2X Multiplier.txt"))
        {
            writeToFile("2X Multiplier", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Laxitive.txt"))
        {
            writeToFile("Laxitive", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Pepper.txt"))
        {
            writeToFile("Pepper", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Golden Magnet.txt"))
        {
            writeToFile("Golden Magnet", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Tombstone.txt"))
        {
            writeToFile("Tombstone", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Rocket.txt"))
        {
            writeToFile("Rocket", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Gold Coins.txt"))
        {
            writeToFile("Gold Coins", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Remove Ads.txt"))
        {
            writeToFile("Remove Ads", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/GreenOutfit.txt"))
        {
            writeToFile("GreenOutfit", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/PurpleOutfit.txt"))
        {
            writeToFile("PurpleOutfit", 0);
        }
         if(!File.Exists(Application.persistentDataPath + "/GiftShopCoinMod.txt"))
        {
            writeToFile("GiftShopCoinMod", 1);
        }

        if(!File.Exists(Application.persistentDataPath + "/Heart#1.txt"))
        {
            writeToFile("Heart#1", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#2.txt"))
        {
            writeToFile("Heart#2", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#3.txt"))
        {
            writeToFile("Heart#3", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#4.txt"))
        {
            writeToFile("Heart#4", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#5.txt"))
        {
            writeToFile("Heart#5", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#6.txt"))
        {
            writeToFile("Heart#6", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#7.txt"))
        {
            writeToFile("Heart#7", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#8.txt"))
        {
            writeToFile("Heart#8", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/Heart#9.txt"))
        {
            writeToFile("Heart#9", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#1.txt"))
        {
            writeToFile("StaminaPill#1", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#2.txt"))
        {
            writeToFile("StaminaPill#2", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#3.txt"))
        {
            writeToFile("StaminaPill#3", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#4.txt"))
        {
            writeToFile("StaminaPill#4", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#5.txt"))
        {
            writeToFile("StaminaPill#5", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#6.txt"))
        {
            writeToFile("StaminaPill#6", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#7.txt"))
        {
            writeToFile("StaminaPill#7", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#8.txt"))
        {
            writeToFile("StaminaPill#8", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#9.txt"))
        {
            writeToFile("StaminaPill#9", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/StaminaPill#10.txt"))
        {
            writeToFile("StaminaPill#10", 0);
        }
        if(!File.Exists(Application.persistentDataPath + "/GiftsBought.txt"))
        {
            writeToFile("GiftsBought", 0);
        }
                        //end of first time if statements
        
        
        giftShopCoinMod = readFromFile("GiftShopCoinMod");
        // From here to the coin read, Start repeats refreshGameStats, which runs at the end of
        // Start and resets startingLife to 3 and startingStaminaPills to 1 before recounting, so
        // the values left after Start come from that method.
        if(readFromFile("Remove Ads") == 1)
        {
            removeAds = true;
        }
        else
        {
            removeAds = false;
        }
        
        if(readFromFile("Food Magnet") == 1)
        {
            FoodMagnet = true;
            // Each owned powerup replaces its powerups slot with the prefab loaded from Resources:
            // 0 food magnet, 1 multiplier, 2 laxative bottle, 3 pepper, 4 gold magnet, 5 rocket, 6
            // tombstone. Slots for unowned items keep the Inspector value.
            powerups[0] = Resources.Load("Food Magnet") as GameObject;
            
        }
        else
        {
            FoodMagnet = false;
        }
        //Heart Bool
    
        if(PlayerPrefs.GetInt("Heart") == 1)
        {
            Heart = true;
        }
        else
        {
            Heart = false;
        }

        // A Heart file adds a life only when it holds exactly 1; any other number, or text that
        // fails to parse and reads as 0, adds nothing.
        if(readFromFile("Heart#1") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#2") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#3") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#4") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#5") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#6") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#7") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#8") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#9") == 1)
        {
            startingLife++;
        }

        //StaminaPill
        if(readFromFile("StaminaPill#1") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#2") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#3") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#4") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#5") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#6") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#7") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#8") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#9") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#10") == 1)
        {
            startingStaminaPills++;
        }
        
        if(readFromFile("2X Multiplier") == 1)
        {
            X2Multiplier = true;
            powerups[1] = Resources.Load("2X Multiplier") as GameObject;
        }
        else
        {
            X2Multiplier = false;
        }

         if(readFromFile("Laxitive") == 1)
        {
            Laxitive = true;
            powerups[2] = Resources.Load("Laxitive Bottle") as GameObject;
        }
        else
        {
            Laxitive = false;
        }

         if(readFromFile("Pepper") == 1)
        {
            SuperFist = true;
            powerups[3] = Resources.Load("Pepper") as GameObject;
        }
        else
        {
            SuperFist = false;
        }

        if(readFromFile("Golden Magnet") == 1)
        {
            GoldMagnet = true;
            powerups[4] = Resources.Load("Gold Magnet") as GameObject;
        }
        else
        {
            GoldMagnet = false;
        }

        if(readFromFile("Rocket") == 1)
        {
            Rocket = true;
            powerups[5] = Resources.Load("Rocket") as GameObject;
        }
        else
        {
            Rocket = false;
        }

        if(readFromFile("Tombstone") == 1)
        {
            Tombstone = true;
            powerups[6] = Resources.Load("Tombstone") as GameObject;
        }
        else
        {
            Tombstone = false;
        }

        if(readFromFile("PurpleOutfit") == 1)
        {
            // Costume slot 1 takes the purple prefab and slot 2 the green one when owned; slot 0
            // is never replaced here.
            costumes[1] = Resources.Load("fartman purple") as GameObject;
        }
        
        if(readFromFile("GreenOutfit") == 1)
        {
            costumes[2] = Resources.Load("fartman green") as GameObject;
        }

        //Set Gold Coins
        coinsInBank = readFromFile("Gold Coins");

        // The player and stamina bar stay hidden until startGame's countdown finishes.
        FartMan.SetActive(false);
        staminaBar.SetActive(false);
        giftsBought = readFromFile("GiftsBought");
        refreshGameStats();
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // The IsInvoking guard queues turnFasterOff once per 3-second window; without it every
        // frame would queue another call while the flag is set.
        if(isGettingFaster && !IsInvoking("turnFasterOff"))
        {
            Invoke("turnFasterOff", 3f);
            
        }
        //Handling Scene
        if(colorIndex >= backgroundColors.Length) //reset color bind to first color
        {
            colorIndex = 0;
        }

        // The camera is looked up by tag every frame, so its colour follows colorIndex as soon as
        // other code changes it.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().backgroundColor = backgroundColors[colorIndex];
        // Distance only grows while a run is active, in steps of milesIncAmount each time the
        // counter reaches its limit.
        if(milesIncCounter >= milesIncLimit && gameStarted)
        {
            milesTraveled += milesIncAmount;
            milesIncCounter = 0;
        }
        // HUD text is rewritten only while its object is visible.
        if(scoreTextObject.gameObject.activeSelf)
        {
            scoreTextObject.GetComponent<Text>().text = "Score: " + score;
        }
        if(coinsTextObject.gameObject.activeSelf)
        {
            coinsTextObject.GetComponent<Text>().text = "Coins: " + coins;
        }
        // Each crossing raises speedMod by 5, fartAttackMod by 0.03, fartMod by 0.01 and music
        // pitch by 0.25, then moves the threshold. For example, a threshold of 3500 crossed at
        // score 3501 becomes a value from 6500 to 7999. At most one step happens per frame.
        if(score > nextSpeedLevel)
        {
            FartMan.GetComponent<FartMan>().speedMod += 5;
            FartMan.GetComponent<FartMan>().fartAttackMod += 0.03f;
            FartMan.GetComponent<FartMan>().fartMod += 0.01f;
            GameObject.Find("Game Music").GetComponent<AudioSource>().pitch += 0.25f;
            nextSpeedLevel += Random.Range(3000,4500);
            //change sky
            if(skySpriteIndex < skySprites.Length - 1)
            {
                skySpriteIndex++;
            }
            else
            {
                skySpriteIndex = 0;
            }
            // Scenery prefabs cycle the same way, wrapping to 0 at the array length.
            sceneObjectIndex++;
            if(sceneObjectIndex >= sceneObjectPrefabs.Length)
            {
                sceneObjectIndex = 0;
            }
            // The tagged Scenery object takes the sprite and the Animator enabled state of the
            // chosen prefab instead of being replaced.
            GameObject.FindGameObjectWithTag("Scenery").GetComponent<SpriteRenderer>().sprite = sceneObjectPrefabs[sceneObjectIndex].GetComponent<SpriteRenderer>().sprite;
            GameObject.FindGameObjectWithTag("Scenery").GetComponent<Animator>().enabled = sceneObjectPrefabs[sceneObjectIndex].GetComponent<Animator>().enabled;
            fasterTextObject.SetActive(true);
            // The FASTER banner object is hidden again by stopFasterText after 3 seconds.
            Invoke("stopFasterText", 3f);
        }
        // The slider follows fartPower every frame; incStaminaBar sets its maximum to the pill
        // count.
        staminaBarSlider.value = myFartMan.fartPower;

        //Handle Game Over
        if(gameOver && gameStarted)
        {
            // Clearing gameStarted first makes this block run once per death, even though gameOver
            // stays true until resetPositions.
            gameStarted = false;
            AudioSource.PlayClipAtPoint(dieSound, transform.position); //play die sound
            FartMan.GetComponent<FartMan>().life = 0;
            FartMan.SetActive(false);
            staminaBar.SetActive(false);
            // Every heart icon on the player is hidden along with the player and the stamina bar.
            for (int i = 0; i < FartMan.GetComponent<FartMan>().hearts.Length; i++)
            {
                FartMan.GetComponent<FartMan>().hearts[i].SetActive(false);
            }
            // The game-over buttons appear 3 seconds after death, while the game music pauses and
            // the game-over music plays.
            Invoke("turnOnButtons", 3);

            GameObject.FindGameObjectWithTag("Game Music").GetComponent<AudioSource>().Pause();
            GameObject.FindGameObjectWithTag("Game Over Music").GetComponent<AudioSource>().Play();
        }
    }

    void OnGUI()
    {



        // IMGUI label drawn at a fixed pixel rectangle on each GUI pass while isGettingFaster is
        // true; turnFasterOff ends it after 3 seconds.
        if(isGettingFaster)
        {
            GUI.Label(new Rect(600, 400, 300, 300), "FASTER!!!", GameText);
        }

    }

     void canRestartNow()
    {
        canRestart = true;
    }

    void turnFasterOff()
    {
        isGettingFaster = false;
    }

    public void setupHUD()
    {
        gameHUDCanvas.SetActive(true);
    }

    public void turnOffHUD()
    {
        gameHUDCanvas.SetActive(false);
    }

    //Shop Code
    public bool makePurchase(int index, string unlock, bool forFood, bool hasPrice, int price)
    {
       // Returns whether a purchase is allowed and, for some priced items, sets their ownership
       // flag; it does not change coinsInBank or write files. Unpriced gifts compare coins with
       // 100 times (giftShopCoinMod + 1) for food and 100 times giftShopCoinMod for other gifts.
       // With mod 1 and 150 coins, food returns false and a non-food gift returns true.
       if(coinsInBank >= 100 * (giftShopCoinMod + 1) && !hasPrice && forFood)
       {
           if(forFood)
           {
               return true;
           }
           Debug.Log("Didn't Work");
           return false;

       }
       else if(coinsInBank >= 100 * giftShopCoinMod && !hasPrice && !forFood)
       {
           if(!forFood)
           {
               return true;
           }
           return false;
       }
       else
        
        if(coinsInBank >= price && hasPrice)
        {

            // Priced items by index: 0 food magnet, 3 multiplier, 4 laxative, 5 pepper, 6 gold
            // magnet set their flag. Indexes 1 and 2 return true without setting anything, and any
            // other index returns false.
            if(index == 0)
            {
                FoodMagnet = true;
                return true;

            }
            else if(index == 1)
            {
                Debug.Log(price);
                // All three branches return true, so an affordable index 1 purchase succeeds
                // whatever startingLife is; index 2 behaves the same way for startingStaminaPills.
                if(FindObjectOfType<GuiManager>().startingLife < 11)
                {
                    return true;
                }
                else if(FindObjectOfType<GuiManager>().startingLife == 11)
                {
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else if(index == 2)
            {
                if(startingStaminaPills < 9)
                {
                    return true;
                }
                else if(startingStaminaPills == 9)
                {
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else if(index == 3)
            {
                X2Multiplier = true;
                return true;
            }
            else if(index == 4)
            {
                Laxitive = true;
                return true;
            }
            else if(index == 5)
            {
                SuperFist = true;
                return true;
            }
            else if(index == 6)
            {
                GoldMagnet = true;
                return true;
            }
            else
                return false;
        }
        else
        {
            return false;
        }
    }
    //end Shop Code
    
    public void turnOnButtons()
    {
        gameOverMenu.SetActive(true);
    }

    public void turnOnGameOverWindow()
    {
        gameOverWindow.SetActive(true);
        // Opens the window first; 1.5 seconds later turnOnGameOverText adds one to the
        // GameOverMenu play count and calls its turnOn.
        Invoke("turnOnGameOverText", 1.5f);
    }

    public void turnOnGameOverText()
    {
        gameOverMenu.GetComponent<GameOverMenu>().numOfTimesPlayed++;
        gameOverMenu.GetComponent<GameOverMenu>().turnOn();
    }

    public void turnOnReviveCanvas()
    {
        reviveCanvas.SetActive(true);
    }

    public void turnOffReviveCanvas()
    {
        reviveCanvas.SetActive(false);
    }

    public void turnOnReviewCanvas()
    {
        reviewCanvas.SetActive(true);
    }

    public void turnOffReviewCanvas()
    {
        
        reviewCanvas.SetActive(false);
    }

    public void turnOnRemoveAds()
    {
        removeAdCanvas.SetActive(true);
    }

    public void turnOffRemoveAds()
    {
        removeAdCanvas.SetActive(false);
    }

    public void turnOnThanksCanvas()
    {
        thanksForWatchingCanvas.SetActive(true);
    }

    public void turnOffThanksCanvas()
    {
        thanksForWatchingCanvas.SetActive(false);
    }

    public void turnOnAdPanel()
    {
        watchAdPanel.SetActive(true);
    }

    public void turnOffAdPanel()
    {
        watchAdPanel.SetActive(false);
    }

    public void resetPositions(bool setting)
    {
        // Prepares a new run without starting it: the player is shown or hidden per setting, but
        // its FartMan script stays disabled until startGame. Life is set to 2, the powerup and
        // fart modifiers are cleared and the tint goes back to white.
        gameOver = false;
        FartMan.gameObject.SetActive(setting);
        FartMan.gameObject.GetComponent<FartMan>().enabled = false;
        // Screen x of 50 pixels at the bottom edge, converted to world space, gives the player's
        // x; y comes from startPos.
        var midIsh = Camera.main.ScreenToWorldPoint(new Vector3(50, 0));
        var position = new Vector2(midIsh.x, startPos.y);
        FartMan.transform.position = position;
        FartMan.GetComponent<FartMan>().life = 2;
        FartMan.GetComponent<FartMan>().sceneObject.gameObject.transform.position = sunStartPos;
        FartMan.GetComponent<FartMan>().Invincibility = false;
        FartMan.GetComponent<FartMan>().foodMagnet = false;
        FartMan.GetComponent<FartMan>().GoldMagnet = false;
        FartMan.GetComponent<FartMan>().X2Multiplier = false;
        FartMan.GetComponent<FartMan>().Laxative = false;
        FartMan.GetComponent<FartMan>().fartMod = 0;
        FartMan.GetComponent<FartMan>().fartAttackMod = 0;
        hasBeenRevived = false;
        FartMan.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        Camera.main.transform.position = cameraStartPos;
        objectSpawner.gameObject.transform.position = objectSpawnerStartPos;
        // The object spawner moves back to its start and its spawnX returns to baseSpawnX, so
        // spawning starts from the same place each run.
        objectSpawner.GetComponent<ObjectSpawner>().spawnX = objectSpawner.GetComponent<ObjectSpawner>().baseSpawnX;
        // Scenery goes back to prefab 0, matching the index that Update advances on each speed
        // step.
        sceneObjectIndex = 0;
        GameObject.FindGameObjectWithTag("Scenery").GetComponent<SpriteRenderer>().sprite = sceneObjectPrefabs[sceneObjectIndex].GetComponent<SpriteRenderer>().sprite;
        GameObject.FindGameObjectWithTag("Scenery").GetComponent<Animator>().enabled = sceneObjectPrefabs[sceneObjectIndex].GetComponent<Animator>().enabled;
    }

    public void turnOnMainMenu()
    {
        mainMenuObject.SetActive(true);
    }

    public void startGame()
    {
        // Runs as a self-rescheduling countdown. The first call, at index 0, loads lives, pills
        // and jump force into the player and picks the first speed threshold. Each call then shows
        // one starting text and calls itself again 1 second later. With 3 texts, texts 0 to 2
        // appear at 0, 1 and 2 seconds, and the fourth call enables the player and hides them all.
        if(startingTextIndex == 0)
        {
            FartMan.GetComponent<FartMan>().life = startingLife;
            FartMan.GetComponent<FartMan>().staminaPills = startingStaminaPills;
            // With 3 pills, staminaBarMod is 1.5 while fartPower and fartPowerLimit are both 3, so
            // a run starts with a full bar.
            FartMan.GetComponent<FartMan>().staminaBarMod = 0.5f * startingStaminaPills;
            FartMan.GetComponent<FartMan>().fartPower = startingStaminaPills;
            FartMan.GetComponent<FartMan>().fartPowerLimit = startingStaminaPills;
            FartMan.GetComponent<FartMan>().jumpForce = FartMan.GetComponent<FartMan>().baseJumpForce;
            // The player starts one eighth of the screen width from the left edge: 240 pixels on a
            // 1920-pixel-wide screen, converted to world x.
            var midIsh = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/8f, 0));
            var position = new Vector2(midIsh.x, transform.position.y);
            FartMan.transform.position = position;
            nextSpeedLevel = Random.Range(3000,4500);
        }
        // With an empty startingText array, Length - 1 is -1, so the first call goes straight to
        // the else branch and starts play at once.
        if(startingTextIndex <= startingText.Length - 1)
        {
            startingText[startingTextIndex].SetActive(true);
            startingTextIndex++;
            Invoke("startGame", 1f);
            
        }
        else if(startingTextIndex > startingText.Length - 1)
        {
            FartMan.SetActive(true);
            FartMan.GetComponent<FartMan>().enabled = true;
            startingTextIndex = 0;
            for (int i = 0; i < startingText.Length; i++)
            {
                startingText[i].gameObject.SetActive(false);
            }
        }
    }

    public void resumeGame()
    {
        // Two-phase call: the first shows the keep-going text and schedules itself 2 seconds
        // later; the second clears the player's revive flag set by reviveFartMan and hides the
        // text.
        if(!keepFartingText.activeSelf)
        {
            keepFartingText.SetActive(true);
            Invoke("resumeGame", 2f);
        }
        else
        {
            FartMan.GetComponent<FartMan>().revive = false;
            keepFartingText.SetActive(false);
        }
    }

    public void resetSky()
    {
        // Every object carrying a SkySpawner component is destroyed before a fresh starting sky is
        // created at startingSkyPos; speedMod also returns to 0 here.
        SkySpawner[] skies = FindObjectsOfType<SkySpawner>();
        for (int i = 0; i < skies.Length; i++)
        {
            Destroy(skies[i].gameObject);
        }
        FartMan.GetComponent<FartMan>().speedMod = 0;
        startingSky = Instantiate(startingSkyPrefab, startingSkyPos, transform.rotation);
        skySpawner.transform.position = skySpawnerStartPos;
    }

    public void reviveFartMan()
    {
        // Restores the player with full starting lives and marks it as reviving; resumeGame later
        // clears the revive flag.
        FartMan.gameObject.SetActive(true);
        FartMan.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        FartMan.GetComponent<FartMan>().revive = true;
        FartMan.GetComponent<FartMan>().life = startingLife;
       

    }

    public void updateAchievments()
    {
        // Score achievements unlock at 1000, 3000 and 10000 inclusive, while coin achievements
        // need strictly more than 100, 3000 or 10000 banked coins.
        if(score >= 1000 )
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_SCORE_1000", 100.0f, (bool success) => {});
        }
        if(score >= 3000)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_SCORE_3000", 100.0f, (bool success) => {});
        }
            if(score >= 10000)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_SCORE_10000", 100.0f, (bool success) => {});
        }
        if(coinsInBank > 100)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COINS_100", 100.0f, (bool success) => {});
        }
        if(coinsInBank > 3000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COINS_3000", 100.0f, (bool success) => {});
        }
        if(coinsInBank > 10000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COINS_10000", 100.0f, (bool success) => {});
        }
        if(firstItemBought)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_FIRST_ITEM", 100.0f, (bool success) => {});
        }
        if(boughtItem)
        {
            // Clearing the flag after reporting means each purchase that sets it adds exactly one
            // step to the items-bought achievement.
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ITEMS_BOUGHT", 1, (bool success) => {});
            boughtItem = false;
        }
        // The eaten and punched counters are passed as they stand and are not cleared here; a
        // count of 0 still makes the call.
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BEANS", beansEaten, (bool success) =>{});
         PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_CHEESE", cheeseEaten, (bool success) =>{});
          PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PIZZA", pizzaEaten, (bool success) =>{});
           PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BIRDS", birdsPunched, (bool success) =>{});
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PLANES", planesPunched, (bool success) =>{});
             // reapersPunched adds to both reaper achievements at once.
             PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_REAPERS_1", reapersPunched, (bool success) =>{});
              PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_REAPERS_2", reapersPunched, (bool success) =>{});
    }

    public void UpdateLeaderboard()
    {
        
        // Scores are sent only when the local user is signed in; the callback just logs success or
        // failure.
        if(Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboard, success =>{
        if(success)
        {
            Debug.Log("Update Score Success");
        }
        else
        {
            Debug.Log("Update Score Fail");
        }
        });
        }

        
    }

    public void stopFasterText()
    {
        fasterTextObject.SetActive(false);
    }


    //GameSparks functions
    //MENU
    public void turnOnGameSparksMenu()
    {
       // These panel methods show at most one of the menu, login and register panels;
       // returnToMainMenu hides all three and shows the main menu.
       gameSparksMenu.SetActive(true);
       gameSparksLogin.SetActive(false);
       gameSparksRegister.SetActive(false);
    }

    public void turnOnGameSparksLogin()
    {
        gameSparksMenu.SetActive(false);
       gameSparksLogin.SetActive(true);
       gameSparksRegister.SetActive(false);
    }

    public void turnOnGameSparksRegister()
    {
        gameSparksMenu.SetActive(false);
       gameSparksLogin.SetActive(false);
       gameSparksRegister.SetActive(true);
    }

    public void returnToMainMenu()
    {
        gameSparksMenu.SetActive(false);
       gameSparksLogin.SetActive(false);
       gameSparksRegister.SetActive(false);
       mainMenuObject.SetActive(true);
    }

    public void postScore()
    {
        
    }

    public void incStaminaBar()
    {
        // The bar's width from its parent's left edge is 160 plus 20 per pill: 3 pills give 220.
        // The slider maximum equals the pill count, which matches fartPowerLimit set in startGame.
        staminaSuppositories = startingStaminaPills;

        staminaBar.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, 160 + (20 * staminaSuppositories));
        staminaBarSlider.maxValue = staminaSuppositories;
        
        
        
    }

    public void showLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void showRewardAd()
    {
        // Nothing happens when the ad placement is not ready; otherwise the outcome reaches
        // HandleShowResult.
        if(Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions{ resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo", options);
        }
    }

     public void showCoinAd()
    {
        // Same pattern as showRewardAd for the coin placement, with the outcome going to
        // HandleCoinResult.
        if(Advertisement.IsReady("coinad"))
        {
            var options = new ShowOptions{ resultCallback = HandleCoinResult};
            Advertisement.Show("coinad", options);
        }
    }
    
    //handle ad
    public void HandleShowResult(ShowResult result)
    {
        // A finished ad revives the player through GameOverMenu.reviveFartMan(false); a skipped or
        // failed ad closes the revive prompt and continues into the game-over window.
        if(result == ShowResult.Finished)
        {
            gameOverMenu.GetComponent<GameOverMenu>().reviveFartMan(false);
            turnOffReviveCanvas();
        }
        else if (result == ShowResult.Skipped || result == ShowResult.Failed)
        {
            turnOffReviveCanvas();
            turnOnGameOverWindow();
           
        }
    }
    
    public void HandleCoinResult(ShowResult result)
    {
        if(result == ShowResult.Finished)
        {
            // The 500-coin reward is saved at once, so it survives a restart even if nothing else
            // writes the bank.
            coinsInBank += 500;
            writeToFile("Gold Coins", coinsInBank);
            turnOffAdPanel();
            turnOnThanksCanvas();
        }
        else if (result == ShowResult.Skipped || result == ShowResult.Failed)
        {
            turnOffAdPanel();
           
        }
    }

    
    
    public void refreshGameStats()
    {
        // Rebuilds all shop-derived state from the save files; it is safe to call repeatedly
        // because lives and pills are reset to their bases before being recounted.
        giftShopCoinMod = readFromFile("GiftShopCoinMod");
        if(readFromFile("Remove Ads") == 1)
        {
            removeAds = true;
        }
        else
        {
            removeAds = false;
        }
        
        if(readFromFile("Food Magnet") == 1)
        {
            FoodMagnet = true;
            powerups[0] = Resources.Load("Food Magnet") as GameObject;
            
        }
        else
        {
            FoodMagnet = false;
        }

        
        // Base values before owned upgrades are added: 3 lives and 1 stamina pill.
        startingLife = 3;
        startingStaminaPills = 1;
        if(readFromFile("Heart#1") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#2") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#3") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#4") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#5") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#6") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#7") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#8") == 1)
        {
            startingLife++;
        }

        if(readFromFile("Heart#9") == 1)
        {
            startingLife++;
        }

        //StaminaPill
        if(readFromFile("StaminaPill#1") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#2") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#3") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#4") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#5") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#6") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#7") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#8") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#9") == 1)
        {
            startingStaminaPills++;
        }

        if(readFromFile("StaminaPill#10") == 1)
        {
            startingStaminaPills++;
        }
        
        if(readFromFile("2X Multiplier") == 1)
        {
            X2Multiplier = true;
            powerups[1] = Resources.Load("2X Multiplier") as GameObject;
        }
        else
        {
            X2Multiplier = false;
        }

         if(readFromFile("Laxitive") == 1)
        {
            Laxitive = true;
            powerups[2] = Resources.Load("Laxitive Bottle") as GameObject;
        }
        else
        {
            Laxitive = false;
        }

         if(readFromFile("Pepper") == 1)
        {
            SuperFist = true;
            powerups[3] = Resources.Load("Pepper") as GameObject;
        }
        else
        {
            SuperFist = false;
        }

        if(readFromFile("Golden Magnet") == 1)
        {
            GoldMagnet = true;
            powerups[4] = Resources.Load("Gold Magnet") as GameObject;
        }
        else
        {
            GoldMagnet = false;
        }

        if(readFromFile("Rocket") == 1)
        {
            Rocket = true;
            powerups[5] = Resources.Load("Rocket") as GameObject;
        }
        else
        {
            Rocket = false;
        }

        if(readFromFile("Tombstone") == 1)
        {
            Tombstone = true;
            powerups[6] = Resources.Load("Tombstone") as GameObject;
        }
        else
        {
            Tombstone = false;
        }

        // Green and purple fill separate costume slots, so reading them in either order gives the
        // same result.
        if(readFromFile("GreenOutfit") == 1)
        {
            costumes[2] = Resources.Load("fartman green") as GameObject;
        }
        
        if(readFromFile("PurpleOutfit") == 1)
        {
            costumes[1] = Resources.Load("fartman purple") as GameObject;
        }

        //Set Gold Coins
        coinsInBank = readFromFile("Gold Coins");

        // incStaminaBar runs last so the bar is sized from the freshly recounted pill total.
        FartMan.SetActive(false);
        staminaBar.SetActive(false);
        incStaminaBar();
    }

    //Write function
    public void writeToFile(string fileName, int value)
    {
        
        StreamWriter writer;
        // The file holds only the value's decimal text, for example 1234 coins saved as "1234".
        string file = Application.persistentDataPath + "/" + fileName + ".txt";
        
        // Both constructors create the file when missing and replace any previous contents, so
        // each write leaves only the new value.
        if(File.Exists(Application.persistentDataPath + "/" + fileName + ".txt"))
        {
            
            writer = new StreamWriter(file, false);
        }
        else
        {
           
            writer = new StreamWriter(file);
        }
        writer.Write(value);
        writer.Close();   
    }

    public int readFromFile(string fileName)
    {
        // Only the first line is parsed. A missing file makes the StreamReader constructor throw
        // FileNotFoundException, while an empty or non-numeric line gives 0 because TryParse
        // fails: "12" reads as 12 and "abc" as 0.
        int num = 0;
        string file = Application.persistentDataPath + "/" + fileName + ".txt";
        StreamReader reader = new StreamReader(file);
        int.TryParse(reader.ReadLine(), out num);
        reader.Close();
        
         return num;
    }
    
}
