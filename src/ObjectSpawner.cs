/*
 * Each frame, clamps its own height between bottomLimit and upLimit. While the player's FartMan
 * component is enabled, it spawns a random prefab each time its x position passes the next
 * threshold, spawnX. Once the player's life is zero or less, spawns appear 30 units below the
 * spawner instead.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{

    public GameObject[] objectsToSpawn;
    public GameObject myObject;
    public GameObject player;
    public float upLimit;
    public float bottomLimit;
    public float spawnTime;
    public float baseSpawnTime;

    public float baseSpawnX = 24.5f;
    public float spawnX;
    public float spawnXInc;

    // Use this for initialization
    void Start()
    {
        Random.seed = (int)(System.DateTime.Now.Ticks);
        spawnX = baseSpawnX;
    }

    // Update is called once per frame
    void Update()
    {

        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, bottomLimit, upLimit), transform.position.z);


        // At most one spawn happens per frame, so jumping past several thresholds at once yields a
        // single spawn. With base 24.5 and spawnXInc 10, spawns occur at 24.5, 34.5 and 44.5.
        if (transform.position.x >= spawnX && player.GetComponent<FartMan>().enabled)
        {
            spawnObject();
            spawnX += spawnXInc;
        }

    }



    void spawnObject()
    {

        // The int Random.Range excludes its maximum, so the index stays below Length.
        int randomNum = Random.Range(0, objectsToSpawn.Length);


        if (player != null && player.GetComponent<FartMan>().life > 0)
        {
            myObject = Instantiate(objectsToSpawn[randomNum], transform.position, transform.rotation);
        }

        else if (player != null && player.GetComponent<FartMan>().life <= 0)
        {
            myObject = Instantiate(objectsToSpawn[randomNum], new Vector3(transform.position.x, transform.position.y - 30, transform.position.z), transform.rotation);

           
        }

    }
}
