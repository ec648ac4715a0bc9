using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gift's price tag: "Sold Out" once its item is bought, else "Bought" once the gift is opened,
/// else the text it was given.
/// </summary>
public class TextObjectScript : MonoBehaviour
{
    public bool boughtText;
    public bool soldOut;

    void Update()
    {
        if (soldOut)
        {
            GetComponent<Text>().text = "Sold Out";
        }
        else if (boughtText)
        {
            GetComponent<Text>().text = "Bought";
        }
    }
}
