using UnityEngine;

/// <summary>
/// Sits on each sky piece and shows the sky sprite that GuiManager's speed levels have reached.
/// </summary>
public class SkyGroup : MonoBehaviour
{
    void Update()
    {
        GuiManager gui = FindObjectOfType<GuiManager>();
        GetComponent<SpriteRenderer>().sprite = gui.skySprites[gui.skySpriteIndex];
    }
}
