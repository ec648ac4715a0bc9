/*
 * Moves a pickup left and pulls it toward the player. Start copies the spawner's speed bonus. Each
 * Update measures the distance to the object named "fartman" and starts scrolling once it is
 * within coinRange. While the tagged player has the matching magnet flag, the pickup is pulled
 * toward the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Food : MonoBehaviour {

	public float xSpeed;
	public float power;
	/// <summary>
	/// Copied from the spawner's ObjectGenerator in Start and added to xSpeed to give the leftward
	/// speed.
	/// </summary>
	public float speedMod;
    public GameObject player;
    public FartMan FartManComponent;
    public bool isCoin;
    public bool startMoving;
    public float magnetSpeed = 15f;
    public bool incBeans;
	public bool incCheese;
	public bool incPizza;
    public float coinDistance;
    public float coinRange;
    public int points;
	// Use this for initialization
	void Start () {
		// Only items with a positive xSpeed take the spawner's bonus; the others keep the speedMod
		// set in the inspector.
		if (xSpeed > 0 && GameObject.FindGameObjectWithTag ("Spawner")) {
			speedMod = GameObject.FindGameObjectWithTag ("Spawner").GetComponent<ObjectGenerator> ().speedMod;
		}
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (GameObject.Find("fartman"))
        {
            coinDistance = Vector2.Distance(transform.position, GameObject.Find("fartman").gameObject.transform.position);
        }
        // startMoving is never cleared here, so an item that has come within range keeps scrolling
        // even if the distance grows again.
        if (coinDistance <= coinRange)
        {
            startMoving = true;
        }

        if (startMoving)
        {
            transform.Translate(-(xSpeed + speedMod) * Time.deltaTime, 0, 0);

        }

        // && binds tighter than ||, so a game over alone destroys the item; otherwise it is
        // destroyed once it is more than 10 units left of fartman.
        if (GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>().gameOver || GameObject.Find("fartman") && transform.position.x < GameObject.Find("fartman").transform.position.x - 10)
        {
            Destroy(gameObject);
        }
        player = GameObject.FindGameObjectWithTag("FartMan");
        if (player)
        {
            FartManComponent = player.GetComponent<FartMan>();
            // Non-coins follow the food magnet and coins follow the gold magnet; either pull
            // applies only within 10 units of the player.
            if (FartManComponent.foodMagnet && isCoin == false)
            {
                if (Vector3.Distance(transform.position, player.transform.position) < 10)
                {
                    transform.Translate((player.transform.position - transform.position).normalized * magnetSpeed * Time.deltaTime);
                }
            }
            else if(FartManComponent.GoldMagnet && isCoin)
            {
                if (Vector3.Distance(transform.position, player.transform.position) < 10)
                {
                    transform.Translate((player.transform.position - transform.position).normalized * magnetSpeed * Time.deltaTime);
                }
            }
        }
	}
}
