/*
 * Each makeMoreSky call spawns a random sky prefab at this object's position, then moves the
 * generator 64 units along x for the next piece.
 */
using UnityEngine;

public class SkyGenerator : MonoBehaviour
{
	public GameObject[] skyPrefabs;

	public float generateTime;
	
	void Start ()
	{
	}
	
	
	void Update ()
	{
	}
	
	public void makeMoreSky()
	{
		int randomSky = Random.Range (0, skyPrefabs.Length);
		Instantiate(skyPrefabs[randomSky], transform.position, transform.rotation);

		// reposition the level generator
		Vector3 position = transform.position;
		position.x += 64;
		transform.position = position;
	}
}
