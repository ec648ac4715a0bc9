/*
 * Drives one menu or gift-shop button, using the GuiManager found in the scene as shared state for
 * coins, prices, hearts, stamina pills and saved values. When makePurchase is false, purchase only
 * passes this button's selection up to its parent menu. When it is true, purchase asks GuiManager
 * to approve a sale and then updates coins, unlock flags and saved keys. Start and Update both
 * check the saved flag under unlockString; if it reads 1, they show the opened gift and hide or
 * remove the button. Update also rebuilds the price label every frame from this button's flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class menuButton : MonoBehaviour {

	/// <summary>
	/// Index passed to the parent menu and to GuiManager.makePurchase.
	/// </summary>
	public int selection;
	/// <summary>
	/// Base price; heart buttons multiply it by startingLife and stamina buttons by
	/// startingStaminaPills + 1.
	/// </summary>
	public int itemPrice;
	public int costumeIndex;

	public bool isOver;
	public bool priceButtonText;
	public bool makePurchase;
	public bool forFood;
	public bool useTouches;

	/// <summary>
	/// Sales happen in two stages: the gift is bought first (giftPurchased), and only then can the
	/// item be bought (itemPurchased).
	/// </summary>
	public bool giftPurchased;
	public bool itemPurchased;

	public bool removeButton;
	public bool addNewPowerUp;
	public bool addNewCostume;
	public bool isBuyWithCoins;

	public bool purchasesCoins;
	public bool purchaseLives;
	public bool purchasesAds;

	public Text menuText;
	public GameObject menuTextPrefab; 
	public GameObject menuTextObject;
	public GameObject giftObject;
	public GameObject priceText;
	public GameObject descriptionText;

	public Sprite[] clickedSprites;
	public Sprite[] normalSprites;
	public Sprite openGiftSprite;

	/// <summary>
	/// Save key for this gift; an empty value turns off the unlock checks in Start and Update.
	/// </summary>
	public string menuTextString;
	public string unlockString;
	public string descriptionTextString;

	public bool trackHearts;
	public bool trackStamina;

	/// <summary>
	/// Update clears isOver whenever this is null.
	/// </summary>
	private GameObject myTouch;

	public GameObject myMenu;
	public GameObject otherBuyButton;
	public GameObject buyWithCoinsButton;

	// Use this for initialization
	void Start () {

		if (priceButtonText) {
			// Prefixes the current price to the label, e.g. giftShopCoinMod 5 gives "500 " before
			// the existing text.
			menuText.GetComponent<Text>().text = (100 * FindObjectOfType<GuiManager>().giftShopCoinMod).ToString() + " " + menuText.GetComponent<Text>().text ;
		}

		if (giftPurchased) {
		}

		// A saved value of 1 means the gift was already unlocked, so the button opens in its
		// bought state.
		if (unlockString != string.Empty && FindObjectOfType<GuiManager> ().readFromFile (unlockString) == 1) {			
			priceText.GetComponent<TextObjectScript> ().boughtText = true;
			giftObject.GetComponent<Image> ().sprite = openGiftSprite;
			descriptionText.SetActive (true);
			giftPurchased = true;



			FindObjectOfType<GuiManager> ().firstItemBought = true;
			FindObjectOfType<GuiManager> ().boughtItem = true;

			// Destroy takes effect at the end of the frame, so the SetActive calls below still run
			// on this object.
			if (removeButton) {
				Destroy(gameObject);
				Destroy (priceText);
				Destroy (menuTextObject);
			}
			// A non-coin buy button hides its sibling, shows the coin button, and then deactivates
			// itself.
			if (!isBuyWithCoins) {
				if (otherBuyButton) {
					otherBuyButton.SetActive (false);
				}
				if (buyWithCoinsButton) {
					buyWithCoinsButton.SetActive (true);
				}
				gameObject.SetActive (false);
			}

		}

	}
	
	// Update is called once per frame
	void Update () {

		if (myTouch == null) {
			isOver = false;
		}

		// Reactivates the label every frame, so turnOffText only lasts until the next Update while
		// this button is active.
		if (menuTextObject && !menuTextObject.activeSelf) {
			menuTextObject.SetActive (true);
		}

		// Picks the label from the flags. With giftShopCoinMod 5, an unbought gift shows "600
		// Coins". A heart with itemPrice 50 and startingLife 4 shows "200 Coins", and a stamina
		// item with 2 pills shows "150 Coins". If trackHearts and trackStamina are both true, no
		// branch matches and the text is left as it is.
		if (priceButtonText) {
			if (priceButtonText && !giftPurchased && !itemPurchased && !trackHearts && !trackStamina) {
				menuText.GetComponent<Text>().text = (100 * (FindObjectOfType<GuiManager>().giftShopCoinMod + 1)).ToString() + " Coins";
			}

			else if (priceButtonText && !giftPurchased && !itemPurchased && trackHearts && !trackStamina) {
				menuText.GetComponent<Text>().text = (100 * (FindObjectOfType<GuiManager>().giftShopCoinMod + 1)).ToString() + " Coins";
			}

			else if (priceButtonText && !giftPurchased && !itemPurchased && !trackHearts && trackStamina) {
				menuText.GetComponent<Text>().text = (100 * (FindObjectOfType<GuiManager>().giftShopCoinMod + 1)).ToString() + " Coins";
			}

			else if (priceButtonText && giftPurchased && !itemPurchased && trackHearts && !trackStamina) {
				menuText.GetComponent<Text>().text = (itemPrice * FindObjectOfType<GuiManager>().startingLife).ToString() + " Coins";
			}

			else if (priceButtonText && giftPurchased && !itemPurchased && !trackHearts && trackStamina) {
				menuText.GetComponent<Text>().text = (itemPrice * (FindObjectOfType<GuiManager>().startingStaminaPills + 1)).ToString() + " Coins";
			}

			else if (priceButtonText && giftPurchased && !itemPurchased && !trackHearts && !trackStamina) {
				menuText.GetComponent<Text>().text = itemPrice.ToString() + " Coins";
			}

			else if (priceButtonText && giftPurchased && itemPurchased && !trackHearts && !trackStamina) {
				menuText.GetComponent<Text>().text = string.Empty;
			}

		}



		// Repeats the unlock check from Start and also copies the flag into PlayerPrefs.
		if (unlockString != string.Empty && FindObjectOfType<GuiManager> ().readFromFile (unlockString) == 1) {
			priceText.GetComponent<TextObjectScript> ().boughtText = true;
			giftObject.GetComponent<Image> ().sprite = openGiftSprite;
			descriptionText.SetActive (true);
			giftPurchased = true;
			PlayerPrefs.SetInt (unlockString, 1);


			FindObjectOfType<GuiManager> ().firstItemBought = true;
			FindObjectOfType<GuiManager> ().boughtItem = true;

			if (removeButton) {
				Destroy(gameObject);
				Destroy (priceText);
				Destroy (menuTextObject);
			}

			if (!isBuyWithCoins) {
				if (otherBuyButton) {
					otherBuyButton.SetActive (false);
				}
				if (buyWithCoinsButton) {
					buyWithCoinsButton.SetActive (true);
				}
				gameObject.SetActive (false);
			}

		}

	}

	public void purchase () {

		if (!makePurchase) {

			// Needs a parent transform. The checks run in order MainMenu, GiftShop, GameOverMenu,
			// and the first match receives the selection.
			if (transform.parent.GetComponent<MainMenu> ()) {
				transform.parent.GetComponent<MainMenu> ().selection = selection;
			}

			else if (transform.parent.GetComponent<GiftShop> ()) {
				transform.parent.GetComponent<GiftShop> ().selection = selection;
			} else if (transform.parent.GetComponent<GameOverMenu> ()) {
				transform.parent.GetComponent<GameOverMenu> ().selection = selection;
			}

		} 

		else {

			Debug.Log ("Working");

			// The && operands are evaluated left to right, so each else-if calls makePurchase
			// before testing its flags, and a single click can call it several times with
			// different prices. The first call buys the gift: fourth argument false, price 0.
			if (FindObjectOfType<GuiManager> ().makePurchase (selection, unlockString, forFood, false, 0) && !giftPurchased && !itemPurchased) {
				priceText.GetComponent<TextObjectScript> ().boughtText = true;
				giftObject.GetComponent<Image> ().sprite = openGiftSprite;
				descriptionText.SetActive (true);
				giftPurchased = true;

				FindObjectOfType<GuiManager> ().writeToFile (unlockString, 1);

				FindObjectOfType<GuiManager> ().firstItemBought = true;
				FindObjectOfType<GuiManager>().giftsBought++;
				FindObjectOfType<GuiManager> ().writeToFile ("GiftsBought", FindObjectOfType<GuiManager> ().giftsBought);
				FindObjectOfType<GuiManager> ().boughtItem = true;
				FindObjectOfType<GuiManager> ().updateAchievments ();
				// The gift costs 100 × the modifier read before it is raised.
				FindObjectOfType<GuiManager> ().coinsInBank -= 100 * FindObjectOfType<GuiManager> ().giftShopCoinMod;

				// The modifier goes 1 → 5 → 10 → 15, so successive gifts cost 100, 500, then 1000
				// coins.
				if (FindObjectOfType<GuiManager> ().giftShopCoinMod == 1) {
					FindObjectOfType<GuiManager> ().giftShopCoinMod += 4;
				} else {
					FindObjectOfType<GuiManager> ().giftShopCoinMod += 5;
				}

				FindObjectOfType<GuiManager> ().writeToFile ("GiftShopCoinMod", FindObjectOfType<GuiManager> ().giftShopCoinMod);
				FindObjectOfType<GuiManager> ().writeToFile ("Gold Coins", FindObjectOfType<GuiManager> ().coinsInBank);

				// Requires a scene object named "Coin Pickup" with an AudioSource.
				GameObject.Find ("Coin Pickup").GetComponent<AudioSource> ().Play ();
				FindObjectOfType<GuiManager> ().refreshGameStats ();

				if (!isBuyWithCoins) {
					if (otherBuyButton) {
						otherBuyButton.SetActive (false);
					}
					if (buyWithCoinsButton) {
						buyWithCoinsButton.SetActive (true);
					}
					gameObject.SetActive (false);
				}

				Debug.Log(true);

			} else if (FindObjectOfType<GuiManager> ().makePurchase (selection, unlockString, forFood, true, itemPrice) && giftPurchased && !itemPurchased && !trackHearts && !trackStamina) {
				priceText.GetComponent<TextObjectScript> ().soldOut = true;
				descriptionText.SetActive (true);
				itemPurchased = true;

				FindObjectOfType<GuiManager> ().coinsInBank -= itemPrice;
				FindObjectOfType<GuiManager> ().writeToFile ("Gold Coins", FindObjectOfType<GuiManager> ().coinsInBank);
			}

			else if (FindObjectOfType<GuiManager> ().makePurchase (selection, unlockString, forFood, true, itemPrice * FindObjectOfType<GuiManager> ().startingLife) && giftPurchased && !itemPurchased && trackHearts && !trackStamina && FindObjectOfType<GuiManager> ().startingLife == 11) {
				priceText.GetComponent<TextObjectScript> ().soldOut = true;
				descriptionText.SetActive (true);
				itemPurchased = true;

				FindObjectOfType<GuiManager> ().coinsInBank -= itemPrice * FindObjectOfType<GuiManager> ().startingLife;
				FindObjectOfType<GuiManager> ().writeToFile ("Gold Coins", FindObjectOfType<GuiManager> ().coinsInBank);
				FindObjectOfType<GuiManager> ().startingLife += 1;
				FindObjectOfType<GuiManager> ().writeToFile ("Heart#" + (FindObjectOfType<GuiManager> ().startingLife - 3), 1);
			}

			else if (FindObjectOfType<GuiManager> ().makePurchase (selection, unlockString, forFood, true, itemPrice * FindObjectOfType<GuiManager> ().startingLife) && giftPurchased && !itemPurchased && trackHearts && !trackStamina && FindObjectOfType<GuiManager> ().startingLife < 11) {

				// Below 11, the heart is bought but itemPurchased stays false, so the button stays
				// usable. For example, at life 5 the cost is 5 × itemPrice, life becomes 6, and
				// "Heart#3" is saved.
				FindObjectOfType<GuiManager> ().coinsInBank -= itemPrice * FindObjectOfType<GuiManager> ().startingLife;
				FindObjectOfType<GuiManager> ().writeToFile ("Gold Coins", FindObjectOfType<GuiManager> ().coinsInBank);

				FindObjectOfType<GuiManager> ().startingLife += 1;
				FindObjectOfType<GuiManager> ().writeToFile ("Heart#" + (FindObjectOfType<GuiManager> ().startingLife - 3), 1);
			}

			else if (FindObjectOfType<GuiManager> ().makePurchase (selection, unlockString, forFood, true, itemPrice * (FindObjectOfType<GuiManager> ().startingStaminaPills + 1)) && giftPurchased && !itemPurchased && !trackHearts && trackStamina && FindObjectOfType<GuiManager> ().startingStaminaPills == 7) {
				priceText.GetComponent<TextObjectScript> ().soldOut = true;
				descriptionText.SetActive (true);
				itemPurchased = true;

				FindObjectOfType<GuiManager> ().coinsInBank -= itemPrice * (FindObjectOfType<GuiManager> ().startingStaminaPills + 1) ;
				FindObjectOfType<GuiManager> ().writeToFile ("Gold Coins", FindObjectOfType<GuiManager> ().coinsInBank);
				FindObjectOfType<GuiManager> ().startingStaminaPills += 1;
				FindObjectOfType<GuiManager> ().writeToFile ("StaminaPill#" + (FindObjectOfType<GuiManager> ().startingStaminaPills - 1), 1);
			}

			else if (FindObjectOfType<GuiManager> ().makePurchase (selection, unlockString, forFood, true, itemPrice * (FindObjectOfType<GuiManager> ().startingStaminaPills + 1)) && giftPurchased && !itemPurchased && !trackHearts && trackStamina && FindObjectOfType<GuiManager> ().startingStaminaPills < 7) {

				// Below 7, a pill is bought and the button stays open. For example, at 2 pills the
				// cost is 3 × itemPrice, the count becomes 3, and "StaminaPill#2" is saved.
				FindObjectOfType<GuiManager> ().coinsInBank -= itemPrice * (FindObjectOfType<GuiManager> ().startingStaminaPills + 1);
				FindObjectOfType<GuiManager> ().writeToFile ("Gold Coins", FindObjectOfType<GuiManager> ().coinsInBank);

				FindObjectOfType<GuiManager> ().startingStaminaPills += 1;
				FindObjectOfType<GuiManager> ().writeToFile ("StaminaPill#" + (FindObjectOfType<GuiManager> ().startingStaminaPills - 1), 1);
			}

			else {
				// Reached when no branch's makePurchase call and flags both succeed; plays the
				// scene object named "Denied".
				GameObject.Find ("Denied").GetComponent<AudioSource> ().Play ();
			}

		}



		if (purchasesCoins) {
		}

		if (purchasesAds) {

		}
	
	}

	public void turnOffText () {
		if (menuTextObject != null) {
			menuTextObject.SetActive (false);
		}
	}

	public void turnOnText () {
		if (menuTextObject) {
			menuTextObject.SetActive (true);
		}
	}

	/// <summary>
	/// Loops over clickedSprites.Length but reads normalSprites and child transforms, so both need
	/// at least that many entries, each child with a SpriteRenderer.
	/// </summary>
	public void resetGraphics() {
		for (int i = 0; i < clickedSprites.Length; i++) {
			transform.GetChild(i).GetComponent<SpriteRenderer> ().sprite = normalSprites [i];
		}
	}

	/// <summary>
	/// The parameter hides the field, so this sets myMenu's MainMenu selection and leaves this
	/// button's own selection unchanged.
	/// </summary>
	public void updateSelection (int selection) {
		if (myMenu.GetComponent<MainMenu>()) {
			myMenu.GetComponent<MainMenu>().selection = selection;
		}
	}


}
