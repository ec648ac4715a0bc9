using UnityEngine;

/// <summary>
/// The rocket ride. For rideTime seconds it carries the player, the camera, the object spawner and
/// the scenery forward at speed, then hands the run back to the player and destroys itself.
/// </summary>
public class RocketShip : MonoBehaviour
{
    public float rideTime;
    public float speed;

    void Start()
    {
        Invoke("endRide", rideTime);
    }

    void Update()
    {
        float step = speed * Time.deltaTime;
        transform.Translate(step, 0f, 0f);
        FindObjectOfType<GuiManager>().FartMan.transform.Translate(step, 0f, 0f);
        Camera.main.transform.Translate(step, 0f, 0f);
        FindObjectOfType<GuiManager>().objectSpawner.transform.Translate(step, 0f, 0f);
        GameObject.FindGameObjectWithTag("Scenery").transform.Translate(step, 0f, 0f);
    }

    void endRide()
    {
        GameObject player = FindObjectOfType<GuiManager>().FartMan;
        player.GetComponent<FartMan>().rocketOn = false;
        player.GetComponent<SpriteRenderer>().enabled = true;
        Destroy(gameObject);
    }
}
