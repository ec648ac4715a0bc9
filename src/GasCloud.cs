/*
 * Makes a cloud sink at moveRate per second while its sprite colour eases toward transColor, and
 * destroys it killTime seconds after Start.
 */
using UnityEngine;

public class GasCloud : MonoBehaviour {

    public Color transColor;
    public float moveRate;
    public float killTime;
    public float transTime;

	// Use this for initialization
	void Start () {
        Invoke("killSelf", killTime);
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(0, -moveRate * Time.deltaTime, 0);
        // Each frame closes the fraction transTime × deltaTime of the remaining colour gap, so the
        // fade slows as it nears the target.
        GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, transColor, transTime * Time.deltaTime);
    }

    void killSelf()
    {
        Destroy(gameObject);
    }

}
