/*
 * Runs the game-over screen. Update polls selection, where 1 restarts, 2 returns to the main menu,
 * 3 revives for coins and 4 opens the store page; each branch sets selection back to 0 so it fires
 * once. The public methods do the same jobs when called directly. Most state is read and written
 * on the GuiManager found through FindObjectOfType. Ending a run adds the run's coins to
 * coinsInBank, saves the total under "Gold Coins" and updates achievements and the leaderboard,
 * all before the run counters are zeroed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class GameOverMenu : MonoBehaviour {

    /// <summary>
    /// Action code polled every frame: 0 means idle and 1 to 4 choose a branch in Update.
    /// </summary>
    public int selection;
    public int reviveIndex;
    /// <summary>
    /// Multiplier on the coin cost of a selection 3 revive. It goes up by one per paid revive and
    /// is set back to 1 by the restart and main-menu paths.
    /// </summary>
    public int reviveMod;
    public int reviewIndex;
    /// <summary>
    /// Compared with reviewPanelAmount in turnOn and with watchPanelAmount in backToMainMenu; this
    /// class never changes it.
    /// </summary>
    public int numOfTimesPlayed;

    public GameObject[] buttons;

    public GameObject gameOverText;
    public GameObject lootText;
    public GameObject diedText;
    public GameObject mainMenu;
    public GameObject giftShopMenu;
    public GameObject reviveText;
    public GameObject retryText;
    public GameObject reviewText;
    public GameObject mainMenuText;
    public GameObject extraGameOverPanel;
    public GameObject reviewPanel;

    public bool canRevive;

    /// <summary>
    /// Play count at which turnOn shows the review panel; it moves up by 3 each time the panel is
    /// shown.
    /// </summary>
    public int reviewPanelAmount = 2;
    /// <summary>
    /// Play count at which backToMainMenu shows the ad panel; it moves up by 5 each time the panel
    /// is shown.
    /// </summary>
    public int watchPanelAmount = 5;


	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Rewritten every frame, so the loot line follows coin changes such as paid revives.
        lootText.GetComponent<Text>().text = "You looted his corpse and gained " + FindObjectOfType<GuiManager>().coins + " Coins!";
       
           

        // Restart: hides the game-over UI, brings back the HUD, banks the coins, clears the run
        // counters and starts a new run.
        if (selection == 1)
        {
            FindObjectOfType<GuiManager>().resetPositions(true);

            FindObjectOfType<GuiManager>().gameOverWindow.SetActive(false);
            FindObjectOfType<GuiManager>().gameOverMenu.SetActive(false);
            FindObjectOfType<GuiManager>().coinsTextObject.SetActive(true);
            FindObjectOfType<GuiManager>().scoreTextObject.SetActive(true);
            FindObjectOfType<GuiManager>().staminaBar.SetActive(true);

            FindObjectOfType<GuiManager>().gameOver = false;
            FindObjectOfType<GuiManager>().gameStarted = true;
            // The run's coins go into the bank total before coins is set to 0 below, so they are
            // counted once.
            FindObjectOfType<GuiManager>().coinsInBank += FindObjectOfType<GuiManager>().coins;
            FindObjectOfType<GuiManager>().writeToFile("Gold Coins", FindObjectOfType<GuiManager>().coinsInBank);
            FindObjectOfType<GuiManager>().updateAchievments();
            FindObjectOfType<GuiManager>().UpdateLeaderboard();
            // Achievements and the leaderboard are updated above while these counters still hold
            // this run's values.
            FindObjectOfType<GuiManager>().score = 0;
            FindObjectOfType<GuiManager>().coins = 0;
            FindObjectOfType<GuiManager>().beansEaten = 0;
            FindObjectOfType<GuiManager>().cheeseEaten = 0;
            FindObjectOfType<GuiManager>().pizzaEaten = 0;
            FindObjectOfType<GuiManager>().birdsPunched = 0;
            FindObjectOfType<GuiManager>().planesPunched = 0;
            FindObjectOfType<GuiManager>().skySpriteIndex = 0;
            
            FindObjectOfType<GiftShop>().softReset();

            gameOverText.SetActive(false);
            lootText.SetActive(false);
            diedText.SetActive(false);
            turnOff();

            // Stops the game-over track, sets the game music back to normal pitch and resumes it.
            GameObject.Find("Gameover Music").GetComponent<AudioSource>().Stop();
            GameObject.Find("Game Music").GetComponent<AudioSource>().pitch = 1;
            GameObject.Find("Game Music").GetComponent<AudioSource>().UnPause();
            FindObjectOfType<GuiManager>().resetSky();
            // startGame comes last, after all run state has been reset.
            FindObjectOfType<GuiManager>().startGame();

            // With reviveMod back at 1, the first paid revive of the next run costs 100 again.
            reviveMod = 1;
            selection = 0;
            giftShopMenu.SetActive(false);

        }

        // Main menu: same banking and reset as restart, but the HUD is switched off and the main
        // menu is shown at its start position instead of starting a run.
        if(selection == 2)
        {
            FindObjectOfType<GuiManager>().resetPositions(false);
            
            FindObjectOfType<GuiManager>().gameOverWindow.SetActive(false);
            FindObjectOfType<GuiManager>().gameOverMenu.SetActive(false);
            FindObjectOfType<GuiManager>().turnOffHUD();
            FindObjectOfType<GuiManager>().coinsInBank += FindObjectOfType<GuiManager>().coins;
            FindObjectOfType<GuiManager>().writeToFile("Gold Coins", FindObjectOfType<GuiManager>().coinsInBank);
            FindObjectOfType<GuiManager>().updateAchievments();
            FindObjectOfType<GuiManager>().UpdateLeaderboard();
            FindObjectOfType<GuiManager>().score = 0;
            FindObjectOfType<GuiManager>().coins = 0;
            FindObjectOfType<GuiManager>().beansEaten = 0;
            FindObjectOfType<GuiManager>().cheeseEaten = 0;
            FindObjectOfType<GuiManager>().pizzaEaten = 0;
            FindObjectOfType<GuiManager>().birdsPunched = 0;
            FindObjectOfType<GuiManager>().planesPunched = 0;
            FindObjectOfType<GuiManager>().skySpriteIndex = 0;

            FindObjectOfType<GuiManager>().mainMenuOff = false;
            mainMenu.SetActive(true);
            mainMenu.transform.position = mainMenu.GetComponent<MainMenu>().startPos;
            mainMenu.GetComponent<MainMenu>().turnOnButtons();
            
            FindObjectOfType<GiftShop>().softReset();

            gameOverText.SetActive(false);
            lootText.SetActive(false);
            diedText.SetActive(false);
            turnOff();

            GameObject.Find("Gameover Music").GetComponent<AudioSource>().Stop();
            GameObject.Find("Game Music").GetComponent<AudioSource>().pitch = 1;
            GameObject.Find("Game Music").GetComponent<AudioSource>().UnPause();
            FindObjectOfType<GuiManager>().resetSky();

            reviveMod = 1;
            selection = 0;
            giftShopMenu.SetActive(false);

        }

        // Paid revive: hides the game-over UI, restores the HUD and reactivates the player with
        // its revive flag set.
        if (selection == 3)
        {
            FindObjectOfType<GuiManager>().gameOverWindow.SetActive(false);
            FindObjectOfType<GuiManager>().gameOverMenu.SetActive(false);

            gameOverText.SetActive(false);
            lootText.SetActive(false);
            diedText.SetActive(false);
            turnOff();

            FindObjectOfType<GuiManager>().coinsTextObject.SetActive(true);
            FindObjectOfType<GuiManager>().scoreTextObject.SetActive(true);
            FindObjectOfType<GuiManager>().staminaBar.SetActive(true);
            GameObject.Find("Gameover Music").GetComponent<AudioSource>().Stop();

            FindObjectOfType<GuiManager>().FartMan.GetComponent<FartMan>().gameObject.SetActive(true);
            FindObjectOfType<GuiManager>().FartMan.GetComponent<FartMan>().revive = true;

            // The cost rises within a run: with reviveMod at 1, 2 and 3, successive revives take
            // 100, 200 and 300 coins.
            FindObjectOfType<GuiManager>().coins = FindObjectOfType<GuiManager>().coins - (100 * reviveMod);

            reviveMod = reviveMod + 1;

            selection = 0;
            giftShopMenu.SetActive(false);

            // Both sounds are played on the revive frame.
            GameObject.Find("Coin Pickup").GetComponent<AudioSource>().Play();
            GameObject.Find("Reverse Scream").GetComponent<AudioSource>().Play();

        }
        // Opens the store page once, since selection is cleared straight after.
        if (selection == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObreDex.FartMan");

            selection = 0;

        }
    }

    /// <summary>
    /// Hides every entry in buttons; turnOn shows them again.
    /// </summary>
    public void turnOff()
    {
        for(int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
    }

    /// <summary>
    /// When the play count equals the threshold, the review panel is shown instead of the buttons.
    /// With the default of 2, it appears at counts 2, 5, 8 and so on.
    /// </summary>
    public void turnOn()
    {

        if(numOfTimesPlayed == reviewPanelAmount)
        {
            

            reviewPanel.SetActive(true);
            reviewPanelAmount = reviewPanelAmount + 3;
            
        }
        else
        {
            print("working");
            // Otherwise every button, the extra panel and this object are enabled.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetActive(true);
            }
            
            extraGameOverPanel.SetActive(true);
            gameObject.SetActive(true);
        }
       
    }

    /// <summary>
    /// Button version of restart. It also destroys every SkyGroup, calls setupHUD and zeroes the
    /// reaper and blimp counters. Where selection 1 hides the whole gift shop, this method hides
    /// only the shop's children.
    /// </summary>
    public void restartGame()
    {
        SkyGroup[] skies = FindObjectsOfType<SkyGroup>();

        for (int i = 0; i < skies.Length; i++)
        {
            Destroy(skies[i].gameObject);
        }

        FindObjectOfType<GuiManager>().resetPositions(true);

        FindObjectOfType<GuiManager>().gameOverWindow.SetActive(false);
        FindObjectOfType<GuiManager>().gameOverMenu.SetActive(false);
        FindObjectOfType<GuiManager>().coinsTextObject.SetActive(true);
        FindObjectOfType<GuiManager>().scoreTextObject.SetActive(true);
        FindObjectOfType<GuiManager>().staminaBar.SetActive(true);
        FindObjectOfType<GuiManager>().setupHUD();

        FindObjectOfType<GuiManager>().gameOver = false;
        FindObjectOfType<GuiManager>().gameStarted = true;
        FindObjectOfType<GuiManager>().coinsInBank += FindObjectOfType<GuiManager>().coins;
        FindObjectOfType<GuiManager>().writeToFile("Gold Coins", FindObjectOfType<GuiManager>().coinsInBank);
        FindObjectOfType<GuiManager>().updateAchievments();
        FindObjectOfType<GuiManager>().UpdateLeaderboard();
        FindObjectOfType<GuiManager>().score = 0;
        FindObjectOfType<GuiManager>().coins = 0;
        FindObjectOfType<GuiManager>().beansEaten = 0;
        FindObjectOfType<GuiManager>().cheeseEaten = 0;
        FindObjectOfType<GuiManager>().pizzaEaten = 0;
        FindObjectOfType<GuiManager>().birdsPunched = 0;
        FindObjectOfType<GuiManager>().planesPunched = 0;
        FindObjectOfType<GuiManager>().reapersPunched = 0;
        FindObjectOfType<GuiManager>().blimpsPunched = 0;
        FindObjectOfType<GuiManager>().skySpriteIndex = 0;

        lootText.SetActive(false);
        diedText.SetActive(false);
        turnOff();

        GameObject.Find("Gameover Music").GetComponent<AudioSource>().Stop();
        GameObject.Find("Game Music").GetComponent<AudioSource>().pitch = 1;
        GameObject.Find("Game Music").GetComponent<AudioSource>().UnPause();
        FindObjectOfType<GuiManager>().resetSky();
        FindObjectOfType<GuiManager>().startGame();

        reviveMod = 1;
        selection = 0;

        // Deactivates each child of the gift shop while the shop object itself stays active.
        for (int i = 0; i < giftShopMenu.transform.childCount; i++)
        {
            giftShopMenu.transform.GetChild(i).gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Button version of the main-menu path. It also zeroes the reaper and blimp counters and
    /// clears hasBeenRevived, which reviveFartMan sets.
    /// </summary>
    public void backToMainMenu()
    {
        FindObjectOfType<GuiManager>().resetPositions(false);

        FindObjectOfType<GuiManager>().gameOverWindow.SetActive(false);
        FindObjectOfType<GuiManager>().gameOverMenu.SetActive(false);
        FindObjectOfType<GuiManager>().turnOffHUD();
        FindObjectOfType<GuiManager>().coinsInBank += FindObjectOfType<GuiManager>().coins;
        FindObjectOfType<GuiManager>().writeToFile("Gold Coins", FindObjectOfType<GuiManager>().coinsInBank);
        FindObjectOfType<GuiManager>().updateAchievments();
        FindObjectOfType<GuiManager>().UpdateLeaderboard();
        FindObjectOfType<GuiManager>().score = 0;
        FindObjectOfType<GuiManager>().coins = 0;
        FindObjectOfType<GuiManager>().beansEaten = 0;
        FindObjectOfType<GuiManager>().cheeseEaten = 0;
        FindObjectOfType<GuiManager>().pizzaEaten = 0;
        FindObjectOfType<GuiManager>().birdsPunched = 0;
        FindObjectOfType<GuiManager>().planesPunched = 0;
        FindObjectOfType<GuiManager>().reapersPunched = 0;
        FindObjectOfType<GuiManager>().blimpsPunched = 0;
        FindObjectOfType<GuiManager>().skySpriteIndex = 0;

        FindObjectOfType<GuiManager>().mainMenuOff = false;

        FindObjectOfType<GuiManager>().hasBeenRevived = false;

        // Uses >=, so the ad panel appears at counts 5, 10, 15 and so on, and still appears if the
        // count has passed the threshold.
        if(numOfTimesPlayed >= watchPanelAmount)
        {
            FindObjectOfType<GuiManager>().turnOnAdPanel();
            watchPanelAmount = watchPanelAmount + 5;
        }

        // Clears every SkyGroup from the scene before the menu is shown.
        SkyGroup[] skies = FindObjectsOfType<SkyGroup>();

        for (int i = 0; i < skies.Length; i++)
        {
            Destroy(skies[i].gameObject);
        }

        mainMenu.SetActive(true);
        mainMenu.transform.position = mainMenu.GetComponent<MainMenu>().startPos;
        mainMenu.GetComponent<MainMenu>().turnOnButtons();

        // Resets the shop through the component on giftShopMenu rather than through a scene
        // search.
        giftShopMenu.GetComponent<GiftShop>().softReset();

        lootText.SetActive(false);
        diedText.SetActive(false);
        turnOff();

        GameObject.Find("Gameover Music").GetComponent<AudioSource>().Stop();
        GameObject.Find("Game Music").GetComponent<AudioSource>().pitch = 1;
        GameObject.Find("Game Music").GetComponent<AudioSource>().UnPause();
        FindObjectOfType<GuiManager>().resetSky();
        
        reviveMod = 1;
        selection = 0;


    }

    /// <summary>
    /// Button version of revive. If spendCoins is set, the run's coins are halved (for example 50
    /// becomes 25) instead of the reviveMod cost being charged. reviveMod is left as it is.
    /// </summary>
    public void reviveFartMan(bool spendCoins)
    {
        FindObjectOfType<GuiManager>().gameOverWindow.SetActive(false);
        FindObjectOfType<GuiManager>().gameOverMenu.SetActive(false);

        lootText.SetActive(false);
        diedText.SetActive(false);
        turnOff();

        FindObjectOfType<GuiManager>().coinsTextObject.SetActive(true);
        FindObjectOfType<GuiManager>().scoreTextObject.SetActive(true);
        FindObjectOfType<GuiManager>().staminaBar.SetActive(true);
        GameObject.Find("Gameover Music").GetComponent<AudioSource>().Stop();

        FindObjectOfType<GuiManager>().FartMan.GetComponent<FartMan>().gameObject.SetActive(true);
        FindObjectOfType<GuiManager>().FartMan.GetComponent<FartMan>().revive = true;
        if (spendCoins)
        {
            FindObjectOfType<GuiManager>().coins = FindObjectOfType<GuiManager>().coins/2;
        }
        // Marks that a revive has happened in this run; backToMainMenu clears the mark.
        FindObjectOfType<GuiManager>().hasBeenRevived = true;

        selection = 0;

        GameObject.Find("Coin Pickup").GetComponent<AudioSource>().Play();
        GameObject.Find("Reverse Scream").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Opens the same store page as selection 4.
    /// </summary>
    public void gotoReviewPage()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObreDex.FartMan");
    }

}
