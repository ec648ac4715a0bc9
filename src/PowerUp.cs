/*
 * Turns a pickup into a randomly chosen power-up when it starts. Unless dontChange is set, Start
 * picks an entry from the GuiManager's powerups array and copies that template's sprite and effect
 * flags onto this object. If the entry is null, or this object is already marked StaminaPill, the
 * object destroys itself instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : MonoBehaviour {


    List<GameObject> myPowerUps = new List<GameObject>();

    public bool FoodMagnet;
    public bool X2Multiplier;
    public bool Laxative;
    public bool Invincibility;
    public bool GoldMagnet;
    public bool Heart;
    public bool StaminaPill;
    public bool Tombstone;
    public bool Rocket;
    public bool dontChange;
    public GameObject player;
    public GuiManager Gui;

    public float distance;
    public FartMan FartManComponent;


    public int points;
    
	// Use this for initialization
	void Start() {

        // Objects with dontChange set keep the flags and sprite they already have.
        if (!dontChange)
        {
            Gui = GameObject.FindGameObjectWithTag("GUI").GetComponent<GuiManager>();

            Random.seed = (int)(System.DateTime.Now.Ticks);
            // As in ObjectSpawner, the int range excludes its maximum, so the index stays below
            // the array length.
            int randPow = Random.Range(0, Gui.powerups.Length);
            // StaminaPill is tested before the copy, so only a value set beforehand leads to
            // destruction, not one copied below.
            if (Gui.powerups[randPow] != null && !StaminaPill)
            {
                GetComponent<SpriteRenderer>().sprite = Gui.powerups[randPow].GetComponent<SpriteRenderer>().sprite;
                // Each flag is overwritten, false values included, so the result matches the
                // template rather than combining with earlier settings.
                FoodMagnet = Gui.powerups[randPow].GetComponent<PowerUp>().FoodMagnet;
                X2Multiplier = Gui.powerups[randPow].GetComponent<PowerUp>().X2Multiplier;
                Laxative = Gui.powerups[randPow].GetComponent<PowerUp>().Laxative;
                Invincibility = Gui.powerups[randPow].GetComponent<PowerUp>().Invincibility;
                GoldMagnet = Gui.powerups[randPow].GetComponent<PowerUp>().GoldMagnet;
                Heart = Gui.powerups[randPow].GetComponent<PowerUp>().Heart;
                StaminaPill = Gui.powerups[randPow].GetComponent<PowerUp>().StaminaPill;
                Rocket = Gui.powerups[randPow].GetComponent<PowerUp>().Rocket;
                Tombstone = Gui.powerups[randPow].GetComponent<PowerUp>().Tombstone;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }


    }

    // Update is called once per frame
    void Update () {
	}
}
