/*
 * Keeps a GUIText label over a target in viewport coordinates and recolours it by the target's tag
 * and a set of flags. Start caches the transform and camera, and it schedules optional
 * self-destruction and a repeating colour cycle. ChangeTextColor advances ColorIndex, and Update
 * reads Colors at that index. Each frame the label follows the target, either clamped inside a
 * screen border or free with an optional upward drift.
 */
using UnityEngine;

/*
 * Used to display label above game object.
 */

[RequireComponent(typeof(GUIText))]
public class ObjectLabel : MonoBehaviour
{
	// target object display label on
	public Transform target;

	public float life = 3;

	// label offset
	public Vector3 offset = Vector3.up;

	public float offsetMod;

	public Vector3 moveMod = new Vector3(0, 1, 0);

	// use main camera?
	public bool useMainCamera = true;

	public bool clampToScreen = false;

	public float clampBorderSize = 0.05f;

	public Camera cameraToUse;

	private Camera cam;
	private Transform thisTransform;
	private Transform camTransform;

	public bool willKillSelf;
	public bool willMoveUp;

	public bool TrackSheep;
	public bool TrackTokens;
	public bool TrackLevelNum;
	public bool TrackHealthBonus;
	public bool TrackTimeBonus;
	public bool TrackSkip;

	public bool ChangeColor;
	public Color[] Colors;
	public int ColorIndex;

	public bool dontChangeColor;
	public bool cutTextSize;

	void Start()
	{
		thisTransform = transform;

		if (useMainCamera)
			cam = Camera.main;
		else
			cam = cameraToUse;

		camTransform = cam.transform;

		if (willKillSelf)
			Invoke("KillSelf", life);

		// Integer division rounds down, so a size of 25 becomes 12.
		if (cutTextSize)
			GetComponent<GUIText>().fontSize = GetComponent<GUIText>().fontSize / 2;

        // Steps ColorIndex every 0.1 seconds, starting 0.1 seconds after Start.
        if (ChangeColor)
            InvokeRepeating("ChangeTextColor", 0.1f, 0.1f);
    }



    void Update()
	{

        if (target != null)
        {
            // These checks run in order and later assignments win within a frame, so a TrackSkip,
            // Player or Level colour replaces the red set here.
            if (target.gameObject.tag == "Enemies" || target.gameObject.tag == "Pig" ||
                 target.gameObject.tag == "Planets")
            {
                if (!dontChangeColor)
                {
                    GetComponent<GUIText>().color = Color.red;
                }
            }

            if (target != null && target.gameObject.tag == "Targets")
            {
                GetComponent<GUIText>().color = Color.red;
            }

            if (TrackSkip)
            {
                // Copying only r, g and b gives a fully opaque colour whatever the entry's alpha.
                // Colors must be non-empty whenever this runs.
                GetComponent<GUIText>().color = new Color(Colors[ColorIndex].r, Colors[ColorIndex].g, Colors[ColorIndex].b);

            }

            if (target != null && target.gameObject.tag == "Player")
            {
                // A player target with neither tracking flag has its text replaced by "!".
                if (!TrackSheep && !TrackTokens)
                {
                    GetComponent<GUIText>().text = "!";
                    GetComponent<GUIText>().color = new Color(Colors[ColorIndex].r, Colors[ColorIndex].g, Colors[ColorIndex].b);

                }

                if (TrackSheep)
                {

                    GetComponent<GUIText>().color = new Color(Colors[ColorIndex].r, Colors[ColorIndex].g, Colors[ColorIndex].b);
                }

                if (TrackTokens)
                {
                    GetComponent<GUIText>().color = new Color(Colors[ColorIndex].r, Colors[ColorIndex].g, Colors[ColorIndex].b);
                }


            }

            if (target != null && target.gameObject.tag == "Level")
            {
                GetComponent<GUIText>().color = new Color(Colors[ColorIndex].r, Colors[ColorIndex].g, Colors[ColorIndex].b);
            }
        }
 


        // Clamping needs a live target; without one a clamped label stays where it is.
        if (clampToScreen && target != null){

            Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
			// Forcing depth to at least 1 keeps the point in front of the camera, so a target
			// behind it still projects onto the screen instead of mirroring.
			relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition + offset));
			// With the default border of 0.05, x and y stay between 0.05 and 0.95 of the screen.
			thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize),
				                                             Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize),
				                                             thisTransform.position.z);
		} else if (!clampToScreen) {

			// update position
            if (target != null)
            {
                thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
            }

			// should move up?
			if (willMoveUp) {
				// Raises the label by offsetMod units per second, and only when clamping is off.
				offset.y += offsetMod * Time.deltaTime;
			}
		}
	}

	// kill label
	public void KillSelf() {
		Destroy(gameObject);
	}

    void ChangeTextColor()
    {
        // Keeps ColorIndex in 0..Length-1: with three colours, 2 becomes 3 and then wraps to 0.
        if (ColorIndex < Colors.Length)
            ColorIndex++;

        if (ColorIndex == Colors.Length)
            ColorIndex = 0;
    }
}
