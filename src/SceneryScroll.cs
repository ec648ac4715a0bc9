/*
 * Does nothing at runtime; both Start and Update have empty bodies.
 */
using UnityEngine;

public class SceneryScroll : MonoBehaviour
{

	void Start() {
       
    }
	
	
	void Update () 
	{
	}
}
