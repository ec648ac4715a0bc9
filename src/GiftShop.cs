/*
 * Slides a shop panel up to yLimit and back down below bottom, driven by the moveUp and moveDown
 * flags. Reaching the top snaps the panel to yLimit, marks it displayed and shows the bank
 * balance. Passing the bottom brings the main menu back at its start position and disables every
 * child of the panel. Selection 1, Escape while displayed, or turnOffShopMenu starts the descent.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftShop : MonoBehaviour 
{
    public bool moveUp;
    public bool moveDown;
    public bool isDisplayed;

    public Vector3 startPos;
    public float yLimit;
    public float ySpeed;

    public float bottom;

    public GameObject GiftShopInstructions;
    public GameObject mainMenu;
    public GameObject CoinsInBankText;

    public float moveSpeed;


    public int selection;

    public GameObject[] buttons;
    public GameObject[] priceTags;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Escape counts only while isDisplayed is true, and that flag is false throughout both
        // slides.
        if(selection == 1 || (Input.GetKeyDown(KeyCode.Escape) && isDisplayed))
        {
            moveDown = true;
            CoinsInBankText.SetActive(false);
            selection = 0;
            isDisplayed = false;
            print("back to menu");
        }

        if (selection == 2)
        {
            
            selection = 0;
        }



        if (moveUp)
        {
            gameObject.transform.Translate(0, ySpeed * Time.deltaTime, 0);
            if (gameObject.transform.position.y >= yLimit)
            {
                moveUp = false;
                isDisplayed = true;
                CoinsInBankText.SetActive(true);


                // Snapping to yLimit removes any overshoot from the last frame's step.
                gameObject.transform.position = new Vector2(transform.position.x, yLimit);
            }
        }

        if (moveDown)
        {
            gameObject.transform.Translate(0, -ySpeed * Time.deltaTime, 0);
            isDisplayed = false;

            if (gameObject.transform.position.y < bottom)
            {
                moveDown = false;
                // This hand-back happens on one frame only, because moveDown is cleared at the
                // same time.
                FindObjectOfType<GuiManager>().mainMenuOff = false;

                mainMenu.SetActive(true);

                mainMenu.transform.position = new Vector3(mainMenu.GetComponent<MainMenu>().startPos.x, mainMenu.GetComponent<MainMenu>().startPos.y, mainMenu.GetComponent<MainMenu>().startPos.z);
                mainMenu.GetComponent<MainMenu>().turnOnButtons();

                for(int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }

            }

        }

        if (CoinsInBankText.activeSelf)
        {
            // Refreshed every frame while visible, so changes to the bank total show at once.
            CoinsInBankText.GetComponent<Text>().text = "Coins: " + FindObjectOfType<GuiManager>().coinsInBank.ToString();
        }
	}

    public void softReset()
    {

    }

    public void turnOffShopMenu()
    {
        moveDown = true;
        print("moving down");
    }

}
