using UnityEngine;

public class GameSparksManager : MonoBehaviour
{
    private static GameSparksManager instance = null;
    /// <summary>
    /// Keeps the first instance across scene loads and destroys any later duplicate, so only one
    /// exists.
    /// </summary>
    void Awake()
    {
        if (instance == null)    //if the instance variable isn't set..
        {
            instance = this;        //set it to this object..
            DontDestroyOnLoad(gameObject);    //and make sure no other objects of the same type exist when changing scenes
        }
        else
        {
            Destroy(gameObject);
            //otherwise destroy this object
        }
        
    }
}
