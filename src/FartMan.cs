/*
 * Drives the player character of a side-scrolling game. Each frame, Update moves the player, the
 * object spawner, the main camera and the current scenery forward, and it turns gravity or thrust
 * into a vertical speed. It also reads mouse and touch input to start or stop a normal fart or a
 * fart attack, spends and caps the fart power meter, and handles death, revival and the hit blink.
 * OnTriggerEnter2D handles food, coins, enemies and power-ups, writing counters and score into the
 * shared GuiManager. Timed effects run through Invoke with method names as strings, so
 * stopAttacking, stopHurting, stopRevival and the turnOff methods must keep their names.
 */
using UnityEngine;
using UnityEngine.UI;

public class FartMan : MonoBehaviour {
	//physics stuff
	public float jumpForce;
	public float baseJumpForce;
	public float gravity;
	public float fartAcceleration;
	public float gravityLimit;
	public float fartAccelerationLimit;

	public float xSpeed;
	public float attackXSpeed;
	/// <summary>
	/// Added to both xSpeed and attackXSpeed wherever a horizontal step is computed.
	/// </summary>
	public float speedMod;

	public Sprite normalSprite;
	public Sprite jumpSprite;

	public float revertTime;

	//fart power
	public GameObject gasCloudObject;
	/// <summary>
	/// Spent while farting or attacking. It is capped at fartPowerLimit each frame and on food
	/// pickup, and reset to 0 whenever it drops below zero.
	/// </summary>
	public float fartPower;
	public float fartPowerLimit;
	/// <summary>
	/// The mods are added to the matching costs, so the drain per second is fartCost + fartMod for
	/// a fart and fartAttackCost + fartAttackMod for an attack; fartCost 1 with fartMod 0.5 drains
	/// 1.5 per second.
	/// </summary>
	public float fartMod = 0.5f;
	public float fartAttackMod = 1f;
	public float baseFartCost;
	public float bastFartAttackCost;

	public AudioClip[] fartSounds;
	public AudioClip[] eatSounds;
	public int eatIndex;
	public int fartIndex;

	/// <summary>
	/// Frame counter that rises up to fartRateLimit; a touch fart only starts when it equals the
	/// limit, and every farting frame resets it to 0.
	/// </summary>
	public int fartRate;
	public int fartRateLimit;
	public int life;

	/// <summary>
	/// Frame countdown for the post-hit blink, set to startInvincibleLife on a hit and decremented
	/// each frame while isInvincible is true.
	/// </summary>
	public int invincibleLife;
	public int startInvincibleLife;
	public int staminaPills;

	public float yLimit;

	public float attackForce;

	/// <summary>
	/// During revival the player rises until above this height, then stopRevival is scheduled.
	/// </summary>
	public float reviveYLimit;

	public float staminaBarMod;
	/// <summary>
	/// Falling below this y while not reviving triggers the game-over branch in Update.
	/// </summary>
	public float bottom;

	//fart cost
	public float fartCost;
	public float fartAttackCost;

	public GameObject soundObject;
	/// <summary>
	/// Holds the live particle instance cloned from fartObject or fartAttackParticles; it is set to
	/// null once stopped so that a fresh instance is made next time.
	/// </summary>
	public GameObject fartParticles;
	public GameObject fartAttackParticles;

	public GameObject fartObject;

	public GameObject TopBarrier;
	public GameObject BottomBarrier;
	public GameObject sceneObject;

	public GameObject coinText;
	public GameObject scoreText;


	public bool infiniteFartPower;
	public bool fartAttacking;
	public bool isHit;
	public bool isInvincible;

	//powerups
	public bool foodMagnet;
	public bool X2Multiplier;
	public bool Laxative;
	public bool Invincibility;
	public bool GoldMagnet;
	public bool rocketOn;
	public bool tombstone;

	public bool revive;
	public bool farting;

	/// <summary>
	/// One object per life; Update shows the first life entries and hides the rest.
	/// </summary>
	public GameObject[] hearts;

	public Text pointsText;
	public GameObject pointsPrefab;
	public GameObject myPointsText;

	public GameObject GuiManager;
	public GameObject staminaBar;
	public GameObject objectSpawner;
	public GameObject rocketShipPrefab;
	public GameObject rocket;

	public Vector3 staminaBarSize;

	public Color invincibleColor;

	// Use this for initialization
	void Start () {
		// Looked up by name once here; later code uses both objects without null checks, so Start
		// must run before Update.
		GuiManager =  GameObject.Find("GuiManager");
		objectSpawner = GameObject.Find("ObjectSpawner");
		jumpForce = baseJumpForce;
		// The meter starts full: power, its limit and the pill count all equal
		// startingStaminaPills, so one pill is one unit of power.
		fartPower = GuiManager.GetComponent<GuiManager>().startingStaminaPills;
		fartPowerLimit = GuiManager.GetComponent<GuiManager>().startingStaminaPills;
		staminaPills = GuiManager.GetComponent<GuiManager>().startingStaminaPills;
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed each frame to whatever object carries the Scenery tag, so a replaced scenery
		// object is the one moved below.
		if (GameObject.FindGameObjectWithTag ("Scenery")) {
			sceneObject = GameObject.FindGameObjectWithTag ("Scenery");
		}

		//constantly update score which is determined by time played
		if (!IsInvoking ("updateScore")) {
			// The guard keeps one repeating call that adds a point every 0.2 seconds, and restarts
			// it on a later frame if the game-over branch cancelled it.
			InvokeRepeating ("updateScore", 0f, 0.2f);
		}
		//moves the points upwards
		if (pointsText) {
			// Only the latest points text drifts upward at 10 units per second; older ones stop
			// once pointsText is replaced.
			pointsText.rectTransform.Translate (0f, 10 * Time.deltaTime, 0f);
		}
		//if the player died, they need to continue to farting to revive
		if (revive) {
			// Rise at 10 units per second up to reviveYLimit, then schedule stopRevival once, 2
			// seconds later, and show the keep-farting text.
			if (transform.position.y <= reviveYLimit) {
				transform.Translate (0f, 10 * Time.deltaTime, 0f);
			} else if (transform.position.y > reviveYLimit) {
				if (!IsInvoking ("stopRevival")) {
					Invoke ("stopRevival", 2f);
				}
				FindObjectOfType<GuiManager> ().keepFartingText.SetActive (true);
			}
		}
		//Game over state since the player has died
		if (transform.position.y < bottom && !revive) {
			FindObjectOfType<GuiManager> ().gameOver = true;
			FindObjectOfType<GuiManager> ().lootedText.SetActive (true);
			FindObjectOfType<GuiManager> ().DiedText.SetActive (true);
			FindObjectOfType<GuiManager> ().gameHUDCanvas.SetActive (false);
			isInvincible = false;
			invincibleLife = 0;
			fartCost = baseFartCost;
			fartAttackCost = bastFartAttackCost;
			isHit = false;
			GetComponent<SpriteRenderer> ().enabled = true;
			CancelInvoke ("updateScore");

			//if the player died and has never been revived
			if (!GuiManager.GetComponent<GuiManager> ().hasBeenRevived) {
				GuiManager.GetComponent<GuiManager> ().turnOnReviveCanvas ();
			//if player is revived and then dies again
			} else {
				FindObjectOfType<GuiManager> ().gameOverWindow.SetActive (true);
				FindObjectOfType<GuiManager> ().Invoke ("turnOnGameOverText", 1.5f);
			}
			//hides the hearts and turns off the fart sounds
			for (int i = 0; i < hearts.Length; i++) {
				hearts [i].SetActive (false);
			}
			GameObject.Find ("Fart Attack").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("Basic Fart").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("Fartman Scream").GetComponent<AudioSource> ().Play ();
		}

		//moves the player forward and up/down
		if (!fartAttacking && !revive && !rocketOn) {
			transform.Translate ((xSpeed + speedMod) * Time.deltaTime, jumpForce * Time.deltaTime, 0f);
			// The spawner follows vertically when rising at or above its height, or when falling.
			// When rising below it, it follows in x only; with jumpForce 3, player y 2 and spawner
			// y 4 it moves only sideways.
			if (jumpForce >= 0f && transform.position.y >= objectSpawner.transform.position.y) {
				objectSpawner.transform.Translate ((xSpeed + speedMod) * Time.deltaTime, jumpForce * Time.deltaTime, 0f);
			} else if(jumpForce <= 0f){
				objectSpawner.transform.Translate ((xSpeed + speedMod) * Time.deltaTime, jumpForce * Time.deltaTime, 0f);
			}else if (jumpForce >= 0f){
				if(transform.position.y <= objectSpawner.transform.position.y){
					objectSpawner.transform.Translate ((xSpeed + speedMod) * Time.deltaTime, 0f, 0f);
				}
			}
			// The camera and scenery follow only horizontally, so vertical motion shows as the
			// player moving on screen.
			Camera.main.transform.Translate ((xSpeed + speedMod) * Time.deltaTime, 0f, 0f);
			sceneObject.transform.Translate ((xSpeed + speedMod) * Time.deltaTime, 0f, 0f);
			//attack state movement
		}else if(fartAttacking && !revive && !rocketOn){
			transform.Translate ((attackXSpeed + speedMod) * Time.deltaTime, jumpForce * Time.deltaTime, 0f);
			objectSpawner.transform.Translate ((attackXSpeed + speedMod) * Time.deltaTime, jumpForce * Time.deltaTime, 0f);
			Camera.main.transform.Translate ((attackXSpeed + speedMod) * Time.deltaTime, 0f, 0f);
			sceneObject.transform.Translate ((attackXSpeed + speedMod) * Time.deltaTime, 0f, 0f);
		}
		//hearts that symbolize the players lives
		for (int i = 0; i < hearts.Length; i++) {
			if (i < life) {
				hearts [i].SetActive (true);
			} else {
				hearts [i].SetActive (false);
			}
		}
		//power limitation for what the gas meter has
		if (fartPower > fartPowerLimit) {
			fartPower = fartPowerLimit;
		}
		//increments the gas meter image, to show expansion throughout gameplay
		staminaBarSize = new Vector3 (1f + staminaBarMod, 1, 1);
		//fart delay function
		if (fartRate < fartRateLimit) {
			fartRate++;
		}
		//check to turn off the fart attack if no power left
		if(fartPower <= 0f && fartAttacking){
			fartAttacking = false;
		}
		//flashes the sprite while the invincibility power up is on
		if (Invincibility && !isInvincible) {
			if (GetComponent<SpriteRenderer> ().color == Color.white) {
				GetComponent<SpriteRenderer> ().color = invincibleColor;
			} else if (GetComponent<SpriteRenderer> ().color == invincibleColor) {
				GetComponent<SpriteRenderer> ().color = Color.white;
			}
		}

		//Clamps the player between the bottom of the view and the top limit
		transform.position = new Vector2 (transform.position.x, Mathf.Clamp (transform.position.y, Camera.main.transform.gameObject.transform.position.y - 15f, yLimit));

		//gravity stuff
		if (!revive && !farting && !fartAttacking) {
			jumpForce -= gravity;
		} else if(!fartAttacking && !revive && farting){
			jumpForce += fartAcceleration;
		}
		if (jumpForce < gravityLimit && !revive && !farting) {
			jumpForce = gravityLimit;
		} else if (jumpForce > fartAccelerationLimit && !revive && farting) {
			jumpForce = fartAccelerationLimit;
		}
		//check to see if we are farting
		if ((Input.GetMouseButton (0) && !Input.GetMouseButton (1) && fartPower > 0f && !fartAttacking && !isHit && !revive) || Input.touchCount == 1 && fartPower > 0f && fartRate == fartRateLimit && !fartAttacking && !isHit && !revive) {
			farting = true;
			GetComponent<Animator> ().SetBool ("Farting", true);
			if (!infiniteFartPower) {
				// Scaled by frame time: a cost of 1 plus a mod of 0.5 at 60 frames per second
				// takes 0.025 per frame.
				fartPower -= (fartCost + fartMod) * Time.deltaTime;    //reduce the power by times farted
			}
			fartRate = 0;
			if (fartParticles == null) {
				// A particle object is created only when none is held, and it is moved onto the
				// player further down.
				fartParticles = Instantiate (fartObject, new Vector2 (transform.position.x - 0.5f, transform.position.y - 0.5f), fartObject.transform.rotation);
			}

			fartIndex++;
			// Wraps the index to 0 when it reaches the array length.
			if (fartIndex == fartSounds.Length) {
				fartIndex = 0;
			}
			//play the fart sound
			if (!GameObject.FindGameObjectWithTag ("Fart Sounds").GetComponent<AudioSource> ().isPlaying) {
				GameObject.FindGameObjectWithTag ("Fart Sounds").GetComponent<AudioSource> ().Play ();
			}
			//y position limit
			if(transform.position.y > yLimit){
				transform.position = new Vector3 (transform.position.x, yLimit, transform.position.z);
			}
			//constantly keep the particle with the player
			if(fartParticles){
				fartParticles.transform.position = transform.position;
			}
			//play fart particle
			if(fartParticles && !fartParticles.GetComponent<ParticleSystem> ().isPlaying){
				fartParticles.GetComponent<ParticleSystem> ().Play ();
			}
		}
		//if we are not farting
		if ((!Input.GetMouseButton (0) && !Input.GetMouseButton (1) && !fartAttacking && !revive && !isHit) || fartPower < 0f) {
			if (fartPower < 0f) {
				fartPower = 0f;                    //no power have just finished the fart
			}
			// Cleanup only happens while the particles are playing; dropping the reference makes
			// the next fart spawn a new instance.
			if (fartParticles != null && fartParticles.GetComponent<ParticleSystem> ().isPlaying) {
				fartParticles.GetComponent<ParticleSystem> ().Stop ();
				fartParticles = null;
				GameObject.FindGameObjectWithTag ("Fart Sounds").GetComponent<AudioSource> ().Stop ();
				GetComponent<Animator> ().SetBool ("Farting", false);
				farting = false;
			}
		}
		//if we are attacking
		if (Input.GetMouseButton (1) && !fartAttacking && fartPower > 0f && !isHit && !revive) {
			Debug.Log ("Attacking");
			fartAttacking = true;
			farting = false;
			GetComponent<Animator> ().SetBool ("Farting", false);
			GameObject.FindGameObjectWithTag ("Fart Sounds").GetComponent<AudioSource> ().Stop ();
			GetComponent<Animator> ().SetBool ("Attacking", true);
			jumpForce = -5f;
			//destroy the old particle when the player did fart attack
			if (fartParticles != null) {
				fartParticles.GetComponent<ParticleSystem> ().Stop ();
				fartParticles = null;
			}
			// The block above always leaves fartParticles null, so an attack particle is always
			// made here.
			if (fartParticles == null) {
				fartParticles = Instantiate (fartAttackParticles, new Vector2 (transform.position.x - 0.5f, transform.position.y - 0.5f), fartObject.transform.rotation);
			}
			//play the new
			if (!fartParticles.GetComponent<ParticleSystem> ().isPlaying) {
				fartParticles.GetComponent<ParticleSystem> ().Play ();
			}
			//stop attacking
			if (!IsInvoking ("stopAttacking")) {
				// stopAttacking reschedules itself every second while the right button stays held.
				Invoke ("stopAttacking", 1f);
			}
			//play the big fart sound
			if (!GameObject.Find ("Fart Attack").GetComponent<AudioSource> ().isPlaying) {
				GameObject.Find ("Fart Attack").GetComponent<AudioSource> ().Play ();
			}
		} else if(!Input.GetMouseButton(1) && fartAttacking){
			// Releasing the right button ends the attack at once; the pending check is then
			// cancelled.
			stopAttacking ();
			CancelInvoke ("stopAttacking");
		} 
		if(fartAttacking){
			//constantly keep the particle with the player
			if(fartParticles){
				fartParticles.transform.position = transform.position;
			}
			//power cost for the fart attack
			if (!infiniteFartPower) {
				// Drains fartAttackCost + fartAttackMod per second; the attack ends when power
				// goes negative or the player is hit.
				fartPower -= (fartAttackCost + fartAttackMod) * Time.deltaTime;
			}
			//check in case the you run out in the middle of the attack
			if (fartPower < 0f || isHit) {
				stopAttacking ();
				if (fartPower < 0f) {
					fartPower = 0f;
				}
				if (fartParticles) {
					fartParticles.GetComponent<ParticleSystem> ().Stop ();
					fartParticles = null;
				}
			}
		}
		//turn off sound if not attacked
		if (!fartAttacking && GameObject.Find ("Fart Attack").GetComponent<AudioSource> ().isPlaying) {
			GameObject.Find ("Fart Attack").GetComponent<AudioSource> ().Stop ();
		}
		//incrementing through the sprite renderer and color white to show you got hit.
		if (isInvincible) {
			// Alpha alternates between 0 and 1 each frame while the countdown runs; with
			// startInvincibleLife 60 that is 60 frames of blinking, then the sprite is made opaque
			// and isInvincible cleared.
			if (invincibleLife > 0) {
				invincibleLife--;
				if (GetComponent<SpriteRenderer> ().color == Color.white) {
					GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
				} else {
					GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				}
			} else {
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				isInvincible = false;
			}
		}
	}


	void revertToNorm(){
		GetComponent<Animator> ().SetBool ("Farting", false);
	}

	/// <summary>
	/// Reached through Invoke and by direct calls. It ends the attack only when the right button is
	/// up or power is negative, and otherwise checks again a second later.
	/// </summary>
	void stopAttacking(){
		//keep attacking while the button is held and power is left
		if (!Input.GetMouseButton (1) || fartPower < 0f) {
			fartAttacking = false;
			if (fartPower < 0f) {
				fartPower = 0f;
			}
			GetComponent<Animator> ().SetBool ("Attacking", false);
			GetComponent<Animator> ().SetBool ("Super Attack", false);
		} else {
			Invoke ("stopAttacking", 1f);
		}
	}

	/// <summary>
	/// Scheduled one second after a non-fatal hit; it ends the hit state and starts the blink,
	/// using invincibleLife as set at the hit.
	/// </summary>
	void stopHurting(){
		isHit = false;
		isInvincible = true;
		GetComponent<Animator> ().SetBool ("Hurt", false);
	}

	void OnTriggerEnter2D(Collider2D collision){
		//handles food pickups
		if ((collision.gameObject.tag == "Food") || (collision.gameObject.tag == "Food" && fartAttacking && foodMagnet)) {
			//increasing amount of power available for farting
			fartPower += collision.GetComponent<Food> ().power;
			if (fartPower > fartPowerLimit) {
				fartPower = fartPowerLimit;
			}
			if (collision.GetComponent<Food> ().incBeans) {
				GuiManager.GetComponent<GuiManager> ().beansEaten++;
			}
			if (collision.GetComponent<Food> ().incCheese) {
				GuiManager.GetComponent<GuiManager> ().cheeseEaten++;
			}
			if (collision.GetComponent<Food> ().incPizza) {
				GuiManager.GetComponent<GuiManager> ().pizzaEaten++;
			}
			Destroy (collision.gameObject);

			AudioSource.PlayClipAtPoint (eatSounds [eatIndex], new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z+2f));

			eatIndex++;
			if (eatIndex == eatSounds.Length) {
				eatIndex = 0;
			}
			//text to tell the player how many points they got from the food
			myPointsText = Instantiate (pointsPrefab, new Vector3 (collision.transform.position.x, collision.transform.position.y, 0f),transform.rotation);
			pointsText = myPointsText.GetComponent<Text> ();
			pointsText.rectTransform.parent = GameObject.Find ("Extras Canvas").transform;
			pointsText.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			pointsText.text = collision.gameObject.GetComponent<Food> ().points.ToString ();
			GameObject.FindGameObjectWithTag ("GUI").GetComponent<GuiManager> ().score += collision.gameObject.GetComponent<Food> ().points;
		}

		if ((collision.gameObject.tag == "Coin") || (collision.gameObject.tag == "Coin" && fartAttacking && GoldMagnet)) {
			// A coin is worth 1, or 2 while X2Multiplier is on.
			int coinValue = 1;
			if (X2Multiplier) {
				coinValue = 2;
			}
			GameObject.FindGameObjectWithTag ("GUI").GetComponent<GuiManager> ().coins += coinValue;
			GameObject.Find ("Coin Pickup").GetComponent<AudioSource> ().Play ();
			Destroy (collision.gameObject);
		}
		//lose all lives if you get hit by an instant kill enemy
		if (collision.gameObject.tag == "Enemy" && !isHit && !isInvincible && collision.GetComponent<Enemy>().instantKill && !rocketOn && !Invincibility) {
			// An instant-kill enemy zeroes life and leaves isHit set with no stopHurting, so fart
			// input stays blocked. Because isHit is now true, the enemy checks below do nothing
			// for this collision.
			life = 0;
			isHit = true;
			invincibleLife = startInvincibleLife;    

			GetComponent<Animator> ().SetBool ("Hurt", true);

			fartAttacking = false;
			farting = false;
			if (fartParticles != null) {
				fartParticles.GetComponent<ParticleSystem> ().Stop ();
				fartParticles = null;
			}
			GameObject.Find ("FartMan Hit").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("FartMan Ow").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("Basic Fart").GetComponent<AudioSource> ().Stop ();
			GetComponent<Animator> ().SetBool ("Farting", false);
			GetComponent<Animator> ().SetBool ("Attacking", false);
		}
		//lose a life if you get hit by an enemy
		if (collision.gameObject.tag == "Enemy" && !isHit && !isInvincible && !fartAttacking && !collision.gameObject.GetComponent<Enemy>().isDead && !rocketOn && !Invincibility || 
			collision.gameObject.tag == "Enemy" && !isHit && !isInvincible && !collision.gameObject.GetComponent<Enemy>().isDead && fartAttacking && collision.gameObject.GetComponent<Enemy>().invulnerable && !Invincibility && !rocketOn) {
			if (life > 0) {
				life -= 1;
				isHit = true;
				invincibleLife = startInvincibleLife;    

				GetComponent<Animator> ().SetBool ("Hurt", true);

				fartAttacking = false;
				farting = false;
				if (fartParticles != null) {
					fartParticles.GetComponent<ParticleSystem> ().Stop ();
					fartParticles = null;
				}
				GameObject.Find ("FartMan Hit").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("FartMan Ow").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("Basic Fart").GetComponent<AudioSource> ().Stop ();
				GetComponent<Animator> ().SetBool ("Farting", false);
				GetComponent<Animator> ().SetBool ("Attacking", false);
				// stopHurting is scheduled only while lives remain; going from 1 life to 0 leaves
				// the player stuck in the hit state.
				if (life > 0) {
					Invoke ("stopHurting", 1f);
				}
			} else {
				GameObject.Find ("Basic Fart").GetComponent<AudioSource> ().Stop ();
			}
			//handles behavior for hitting an enemy
		}else if(collision.gameObject.tag == "Enemy" && fartAttacking && !collision.gameObject.GetComponent<Enemy>().isDead && !collision.gameObject.GetComponent<Enemy>().invulnerable || 
			collision.gameObject.tag == "Enemy" && !collision.gameObject.GetComponent<Enemy>().isDead && Invincibility){

			// A defeated enemy is marked dead and its body made dynamic, thrown by throwVelocity
			// times attackForce, moved to layer 8 and freed of constraints.
			collision.gameObject.GetComponent<Enemy> ().isDead = true;
			collision.gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;
			collision.gameObject.GetComponent<Rigidbody2D> ().AddForce (collision.gameObject.GetComponent<Enemy> ().throwVelocity * attackForce);
			collision.gameObject.layer = 8;
			collision.gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
			//sfx forpunching and crashing
			if(collision.gameObject.name.Contains("Vulture") || collision.gameObject.name.Contains("Grim Reaper")){
				if (GameObject.Find ("Punch")) {
					GameObject.Find ("Punch").GetComponent<AudioSource> ().Play ();
				}
			}
			if(collision.gameObject.name.Contains("Plane") || collision.gameObject.name.Contains("Blimp")){
				if (GameObject.Find ("Crash")) {
					GameObject.Find ("Crash").GetComponent<AudioSource> ().Play ();
				}
			}
			// Counters match name substrings, so a name with Vulture but not Flying Vulture plays
			// the punch sound without counting.
			if (collision.gameObject.name.Contains("Flying Vulture")) {
				FindObjectOfType<GuiManager> ().birdsPunched++;
			} else if (collision.gameObject.name.Contains("Plane")) {
				FindObjectOfType<GuiManager> ().planesPunched++;
			} else if (collision.gameObject.name.Contains("Blimp")) {
				FindObjectOfType<GuiManager> ().blimpsPunched++;
			} else if (collision.gameObject.name.Contains("Grim Reaper")) {
				FindObjectOfType<GuiManager> ().reapersPunched++;
			}
			GameObject.FindGameObjectWithTag ("GUI").GetComponent<GuiManager> ().score += collision.gameObject.GetComponent<Enemy> ().points;
			collision.gameObject.GetComponent<Animator> ().enabled = false;
			if (collision.gameObject.GetComponent<Enemy> ().deadSprite) {
				collision.gameObject.GetComponent<SpriteRenderer> ().sprite = collision.gameObject.GetComponent<Enemy> ().deadSprite;
			}
		}
		//handles power up behavior
		if (collision.gameObject.tag == "PowerUp") {
			collision.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			collision.gameObject.GetComponent<Collider2D> ().enabled = false;
			GameObject.Find ("Power Up").GetComponent<AudioSource> ().Play ();
			PowerUp powerUp = collision.gameObject.GetComponent<PowerUp> ();
			//turn on and invoke a set amount of time
			if (powerUp.FoodMagnet == true) {
				foodMagnet = true;
				Invoke ("turnOffFoodMagnet", 20f);
			}
			if (powerUp.X2Multiplier == true) {
				X2Multiplier = true;
				Invoke ("turnOffX2", 20f);
			}
			if (powerUp.Laxative == true) {
				infiniteFartPower = true;
				Invoke ("turnOffLaxitive", 20f);
			}
			if (powerUp.Invincibility == true) {
				Invincibility = true;
				if (!IsInvoking ("turnOffSuperFist")) {
					Invoke ("turnOffSuperFist", 20f);
				} else {
					CancelInvoke ("turnOffSuperFist");
					Invoke ("turnOffSuperFist", 20f);
				}
			}
			if (powerUp.GoldMagnet == true) {
				GoldMagnet = true;
				Invoke ("turnOffGoldMagnet", 20f);
			}
			if (powerUp.Heart == true) {
				life += 1;
			}
			// No pill is added once the count reaches 11; each pill raises both the limit and the
			// current power by 1.
			if (powerUp.StaminaPill == true && staminaPills < 11) {
				staminaPills += 1;
				fartPowerLimit += 1;
				fartPower += 1.0f;
				FindObjectOfType<GuiManager> ().incStaminaBar ();
			}
			// Starts only when no rocket is active; the ship spawns 3 units ahead, the player
			// sprite is hidden, and rocketOn pauses the normal movement in Update.
			if (powerUp.Rocket == true && rocketOn == false) {
				rocketOn = true;
				rocket = Instantiate (rocketShipPrefab, new Vector2 (transform.position.x + 3f, transform.position.y), transform.rotation);
				GetComponent<SpriteRenderer> ().enabled = false;
				if (fartParticles != null) {
					fartParticles.GetComponent<ParticleSystem> ().Stop ();
				}
				if (fartAttackParticles != null) {
					fartAttackParticles.GetComponent<ParticleSystem> ().Stop ();
				}
				Destroy (collision.gameObject);
			}
			if (powerUp.Tombstone == true) {
				Debug.Log ("Tombstone");
				tombstone = true;
				Destroy (collision.gameObject);
				Invoke ("turnOffTombstone", 30f);
			}

			// Power-ups show and score their points the same way food does.
			myPointsText = Instantiate (pointsPrefab, new Vector3 (collision.transform.position.x, collision.transform.position.y, 0f), transform.rotation);
			pointsText = myPointsText.GetComponent<Text> ();
			pointsText.rectTransform.parent = GameObject.Find ("Extras Canvas").transform;
			pointsText.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			pointsText.text = collision.gameObject.GetComponent<PowerUp> ().points.ToString ();
			GameObject.FindGameObjectWithTag ("GUI").GetComponent<GuiManager> ().score += collision.gameObject.GetComponent<PowerUp> ().points;
		}
	}

	/// <summary>
	/// At one call every 0.2 seconds this adds 5 points per second of play, skipped during revival.
	/// </summary>
	void updateScore(){
		if (!revive) {
			GameObject.FindGameObjectWithTag ("GUI").GetComponent<GuiManager> ().score++;
		}
	}

	void turnOffFoodMagnet(){
		foodMagnet = false;
	}

	void turnOffX2(){
		X2Multiplier = false;
	}

	void turnOffLaxitive(){
		infiniteFartPower = false;
	}

	void turnOffSuperFist(){
		Invincibility = false;
		// Resets the color, since the invincibility flashing may have left it on invincibleColor.
		GetComponent<SpriteRenderer> ().color = Color.white;
	}

	void turnOffGoldMagnet(){
		GoldMagnet = false;
	}

	void turnOffTombstone(){
		tombstone = false;
	}

	/// <summary>
	/// Ends revival with 3 lives, 1 unit of power and the base jump speed, then hides the prompt,
	/// resumes the music and restores the GUI flags and HUD.
	/// </summary>
	void stopRevival(){
		life = 3;
		fartPower = 1;

		revive = false;
		jumpForce = baseJumpForce;
		GameObject.Find ("Keep Farting Text").SetActive (false);
		GameObject.Find ("Game Music").GetComponent<AudioSource> ().UnPause ();
		FindObjectOfType<GuiManager> ().gameOver = false;
		FindObjectOfType<GuiManager> ().gameStarted = true;
		FindObjectOfType<GuiManager> ().setupHUD ();
	}
}
