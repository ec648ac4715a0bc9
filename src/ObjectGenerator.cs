/*
 * Spawns a fixed sequence of prefabs one at a time, counting frames between spawns, and speeds the
 * game up after each full pass through the sequence. It works only while its own gameOver field is
 * false and the GuiManager on the GUI-tagged object reports gameStarted. The arrays are parallel:
 * spawnerIndex picks the prefab, spawn position, base delay and delay reduction together, so the
 * other arrays need at least as many entries as objectToMake.
 */
using UnityEngine;

public class ObjectGenerator : MonoBehaviour {

    public GameObject[] objectToMake;
    public int[] timeToMakeObjects;
    public int spawnerIndex;
    public int spawnerTime;
    public Vector3[] spawnPos;
    public float speedMod = 0;
    public float[] timeModInc;
    public bool gameOver;
    public float[] timeMod;

    void Start () {
        
	}
	
	void Update () {
        if (!gameOver && GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>().gameStarted)
        {
            // This counts Update calls, so delays are measured in frames, not seconds.
            spawnerTime++;

            // For example, a base delay of 60 with timeMod 10 spawns every 50 frames.
            if (spawnerTime >= timeToMakeObjects[spawnerIndex] - timeMod[spawnerIndex])
            {
                spawnerTime = 0;
                Instantiate(objectToMake[spawnerIndex], spawnPos[spawnerIndex], objectToMake[spawnerIndex].transform.rotation);
                spawnerIndex++;


                if (spawnerIndex == objectToMake.Length)
                {
                    spawnerIndex = 0;

                    speedMod += 2f;

                    GameObject.FindGameObjectWithTag("Game Music").GetComponent<AudioSource>().pitch += 0.5f;

                    // Each pass shortens every delay by its matching timeModInc entry.
                    for (int i = 0; i < timeMod.Length; i++)
                    {
                        timeMod[i] += timeModInc[i];
                    }

                  
                    GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>().milesIncAmount += 0.01f;
                    GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>().isGettingFaster = true;
                    GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>().colorIndex++;
                }
            }
        }

        // This reads the GUI's gameOver rather than this component's field, and it runs even
        // before the game has started.
        if (GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>().gameOver)
            speedMod = 0;
    }
}
