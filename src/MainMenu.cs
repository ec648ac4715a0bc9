using UnityEngine;

/// <summary>
/// Acts on selection in Update: 1 play, 2 gift shop. Each sets selection back to 0 so the action
/// runs once.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public int selection;
    public Vector3 startPos;

    public GameObject[] buttons;
    public GameObject giftShop;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        if (selection == 1)
        {
            FindObjectOfType<GuiManager>().mainMenuOff = true;
            gameObject.SetActive(false);

            FindObjectOfType<GuiManager>().coinsTextObject.SetActive(true);
            FindObjectOfType<GuiManager>().scoreTextObject.SetActive(true);
            FindObjectOfType<GuiManager>().staminaBar.SetActive(true);
            FindObjectOfType<GuiManager>().setupHUD();

            FindObjectOfType<GuiManager>().gameOver = false;
            FindObjectOfType<GuiManager>().gameStarted = true;
            FindObjectOfType<GuiManager>().startGame();

            selection = 0;
        }

        if (selection == 2)
        {
            FindObjectOfType<GuiManager>().mainMenuOff = true;

            // GiftShop.Update brings the main menu back once the shop has slid down again.
            giftShop.SetActive(true);
            for (int i = 0; i < giftShop.transform.childCount; i++)
            {
                giftShop.transform.GetChild(i).gameObject.SetActive(true);
            }
            giftShop.GetComponent<GiftShop>().moveUp = true;
            gameObject.SetActive(false);

            selection = 0;
        }
    }

    public void turnOnButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(true);
        }
    }
}
