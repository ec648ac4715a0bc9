using UnityEngine;

/// <summary>
/// Sits on each sky piece. When the player reaches it, the sky generator places the next piece,
/// once, so the sky keeps coming as the player flies.
/// </summary>
public class SkySpawner : MonoBehaviour
{
    public bool madeMoreSky;

    void Update()
    {
        GameObject player = FindObjectOfType<GuiManager>().FartMan;
        if (!madeMoreSky && player.transform.position.x >= transform.position.x)
        {
            madeMoreSky = true;
            FindObjectOfType<GuiManager>().skySpawner.GetComponent<SkyGenerator>().makeMoreSky();
        }
    }
}
