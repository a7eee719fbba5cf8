/*
 * Drives one spawned enemy. It walks down its lane toward z -7.42, stops to hit a unit that is
 * just in front of it, and costs the player a life if it reaches the end. When health reaches zero
 * it plays a splash, may drop a gem, drops its coins, gives experience and is destroyed a second
 * later. OnDestroy updates the lane counts in Enemies and declares the win once all enemies are
 * spawned and gone. Health drops through GetDamage, called here on a tap and also public for other
 * code. An open popup menu freezes the animator and skips movement and death checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	public int health;
	public float speed;
	public int enemyColumn;
	public int popupType;
	public int type;
	public int colorType;
	public bool spellActive;
	public bool enemyStatus = true;
	[HideInInspector]
	public Vector3 target;
	public GameObject splash;
	public GameObject coin;
	public GameObject thirtyCoin;
	public GameObject fiftyCoin;
	public GameObject gem;
	public GameObject damageText;
	public int tenCoins;
	public int thirtyCoins;
	public int fiftyCoins;

	/// <summary>
	/// Buffers for dropped gems and coins; each coin loop below writes from index 0 again.
	/// </summary>
	GameObject[] coinsObj = new GameObject[50];
	GameObject[] gemsObj = new GameObject[50];
	private float attackRate = 2f;
	private float nextAttack = 1;
	#region CoinsPosition
	/// <summary>
	/// Ten offsets around the enemy, as x, height, z, for gem and coin drops, picked by an index
	/// from 0 to 9.
	/// </summary>
	float[,] coinsPositions = {
		{0.3f, 0.3f, 0f},
		{-0.3f, 0.3f, 0f},
		{0.3f, 0.3f, 0.3f},
		{0.2f, 0.3f, -0.1f},
		{-0.1f, 0.3f, -0.3f},
		{0.1f, 0.3f, 0.2f},
		{0.2f, 0.3f, -0.3f},
		{-0.3f, 0.3f, 0.3f},
		{0.1f, 0.3f, -0.3f},
		{-0.2f, 0.3f, 0.2f}
	};
	#endregion
	private Vector3 position;
	private GameObject[] unitsColumn;
	private int playerLifes;
	private int playerLevel;
	private int coins;
	private int damageValue;
	private GameObject lifes;
	private GameObject rightPanel;
	private GameObject player;
	private GameObject enemies;
	private GameObject gameRules;
	private GameObject touchesField;

	private GameObject splashObj;
	private GameObject damagesField;
	private GameObject damageTextObj;

	private bool moveStatus;
	private bool popupMenu;
	private bool takeLife;
	private int enemyCount;
	private int level;
	private int touches;
	public int[] levelEnemies;
	private int enemyExperience;

	private Animator animator;

	public AudioSource unitAudio;
	public AudioClip unitFX1;
	public AudioClip unitFX2;
	public AudioClip unitFX3;

	private int coinPosition;
	private int gemPosition;

	public AudioSource audio;
	public AudioClip spellFX1;
	public AudioClip spellFX2;

	bool helperCoin;
	private GameObject helper;
	#region Start
	void Start() {
		animator = GetComponent <Animator> ();
		// The goal keeps the spawn x, so the enemy stays in its lane and only z changes.
		target = new Vector3 (transform.position.x, 0, -7.42f);
		damagesField = GameObject.Find ("Damages");
		rightPanel = GameObject.Find ("Right Top Panel");
		player = GameObject.Find ("Player Fields");
		enemies = GameObject.Find ("Enemies");
		gameRules = GameObject.Find ("Game Rules");
		touchesField = GameObject.Find ("Touches");
		helper = GameObject.Find ("Helper");
		// Start runs after Enemies has set enemyColumn on the new instance, so the lane used here
		// and below is the real one.
		enemyExperience = enemies.GetComponent<Enemies>().enemyExperience[type];
		if(enemyColumn == 0) {unitsColumn = rightPanel.GetComponent<UnitsPanel>().unitsFirst;}
		if(enemyColumn == 1) {unitsColumn = rightPanel.GetComponent<UnitsPanel>().unitsSecond;}
		if(enemyColumn == 2) {unitsColumn = rightPanel.GetComponent<UnitsPanel>().unitsThird;}
		if(enemyColumn == 3) {unitsColumn = rightPanel.GetComponent<UnitsPanel>().unitsFourth;}
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioSource[] audioSources;
			audioSources = GetComponents <AudioSource> ();
			// Plays the second AudioSource's clip once on spawn; it needs at least two AudioSource
			// components.
			audio = audioSources [1];
			spellFX1 = audio.clip;
			audio.PlayOneShot (spellFX1);
		}
	}
	#endregion
	void Update() {
		#region SpecialPopup
		popupMenu = gameRules.GetComponent<GameRules> ().popupMenu;
		// With a popup menu open only the animator is switched off, and the rest of Update is
		// skipped.
		if (popupMenu == true) {
			GetComponent<Animator> ().enabled = false;
		}
		if (popupMenu == false) {
			if (GetComponent<Animator> ().enabled == false) {
				GetComponent<Animator> ().enabled = true;
			}
			#endregion
			// Movement pauses while the TakeDamage state plays, which GetDamage's trigger starts.
			if (animator.GetCurrentAnimatorStateInfo (0).IsName ("TakeDamage")) {
				moveStatus = false;
			} else {
				moveStatus = true;
			}
			if(rightPanel.GetComponent<UnitsPanel>().unitsIndex[enemyColumn] > 0) {
				// Taken before the scan so that an attack only lands once the enemy was already
				// stopped on the previous frame.
				bool standing = !enemyStatus;
				for (int a = 0; a < unitsColumn.Length; a++) {
					if (unitsColumn [a] != null) {
						// Blocks only on a unit ahead of the enemy within 0.6 on z: with the enemy
						// at 3.0, a unit at 2.5 (gap 0.5) stops it, while one at 2.0 (gap 1.0)
						// does not.
						if (transform.position.z - unitsColumn [a].transform.position.z > 0) {
							if (transform.position.z - unitsColumn [a].transform.position.z <= 0.6f) {
								// Takes 10 health from the unit at most once every attackRate (2)
								// seconds.
								if (Time.time > nextAttack && standing) {
									nextAttack = Time.time + attackRate;
									unitsColumn [a].GetComponent<Unit> ().health = unitsColumn [a].GetComponent<Unit> ().health - 10;
								}
								enemyStatus = false;
								break;
							} 
						} 
						// Any unit not blocking sets the enemy moving again, so after the loop
						// enemyStatus is false only if the loop broke on a blocking unit.
						enemyStatus = true;
					}
				}
			} else {
				enemyStatus = true;
			}
			#region EnemyMove
			// Moves at speed units per second toward the target while not blocked and not in the
			// damage animation.
			if (enemyStatus == true && transform.position.z > -7.42f && moveStatus == true) {
				transform.position = Vector3.MoveTowards (transform.position, target, Time.deltaTime * speed);
			} else if (transform.position.z <= -7.42f) {
				lifes = GameObject.Find ("Lifes"); 
				playerLifes = PlayerPrefs.GetInt ("lifes");
				PlayerPrefs.SetInt ("lifes", playerLifes -= 1);
				lifes.GetComponent<Text> ().text = playerLifes.ToString ();
				player.GetComponent<Player>().UpdateLifes();

				if (PlayerPrefs.GetInt ("lifes") <= 0) {
					gameRules.GetComponent<Levels> ().PlayerLose ();
				}
				// Tells OnDestroy that this enemy got through, so it is not counted as a kill.
				takeLife = true;
				Destroy(gameObject);
			}
			#endregion
			if (health <= 0) {
				// Turning the object off stops its Update, so this death block runs only once even
				// though Destroy waits a second.
				gameObject.SetActive(false);
				splashObj = Instantiate(splash, new Vector3(transform.position.x, 0.1f, transform.position.z), Quaternion.identity);
				splashObj.transform.rotation = Quaternion.LookRotation(new Vector3(0f,90f,0f));
				var splashPSys = splashObj.GetComponent<ParticleSystem>();
				splashPSys.Play();
				if (PlayerPrefs.GetInt ("sound") == 1) {
					splashObj.GetComponent<AudioSource> ().Play ();
				}
				gameRules.GetComponent<GameRules> ().EnemyKill ();
				// Gem drop: the rounded value is 0 only when the roll is below 0.05 out of 0 to
				// 5.9, a chance of about 0.85 percent.
				if(Mathf.RoundToInt(Random.Range(0f,5.9f) * 10f) == 0f) {
					// Rolls 0 to 0.9, multiplies by 10 and rounds to get a row from 0 to 9 of
					// coinsPositions.
					gemPosition = Mathf.RoundToInt(Random.Range(0f,0.9f) * 10f);
					gemsObj[0] = Instantiate(gem, new Vector3 (transform.position.x + coinsPositions [gemPosition, 0], coinsPositions [gemPosition, 1], transform.position.z + coinsPositions [gemPosition, 2]), Quaternion.identity);
				}
				if(tenCoins > 0) {
					for(int a = 0; a < tenCoins; a++) {
						coinPosition = Mathf.RoundToInt(Random.Range(0f,0.9f) * 10f);
						coinsObj[a] = Instantiate(coin, new Vector3 (transform.position.x + coinsPositions [coinPosition, 0], coinsPositions [coinPosition, 1], transform.position.z + coinsPositions [coinPosition, 2]), Quaternion.identity);
						// helperCoin limits this enemy to one coins helper, pointing at the first
						// coin dropped, unless the helper_coins flag is 1.
						if (helperCoin == false && PlayerPrefs.GetInt ("helper_coins") != 1) {
							gameRules.GetComponent<GameRules>().StartHelper ("coins", coinsObj [a]);
							helperCoin = true;
						}
					}
				}
				if(thirtyCoins > 0) {
					for(int a = 0; a < thirtyCoins; a++) {
						coinPosition = Mathf.RoundToInt(Random.Range(0f,0.9f) * 10f);
						coinsObj[a] = Instantiate(thirtyCoin, new Vector3 (transform.position.x + coinsPositions [coinPosition, 0], coinsPositions [coinPosition, 1], transform.position.z + coinsPositions [coinPosition, 2]), Quaternion.identity);
						if (helperCoin == false && PlayerPrefs.GetInt ("helper_coins") != 1) {
							gameRules.GetComponent<GameRules>().StartHelper ("coins", coinsObj [a]);
							helperCoin = true;
						}
					}
				}
				if(fiftyCoins > 0) {
					for(int a = 0; a < fiftyCoins; a++) {			
						coinPosition = Mathf.RoundToInt(Random.Range(0f,0.9f) * 10f);
						coinsObj[a] = Instantiate(fiftyCoin, new Vector3 (transform.position.x + coinsPositions [coinPosition, 0], coinsPositions [coinPosition, 1], transform.position.z + coinsPositions [coinPosition, 2]), Quaternion.identity);
						if (helperCoin == false && PlayerPrefs.GetInt ("helper_coins") != 1) {
							gameRules.GetComponent<GameRules>().StartHelper ("coins", coinsObj [a]);
							helperCoin = true;
						}
					}
				}
				// The splash is removed after 0.9 seconds and the enemy itself after 1 second.
				Destroy(splashObj, 0.9f);
				player.GetComponent<Player>().AddExperience(enemyExperience);				
				Destroy (gameObject, 1f);
			}
		}
	}
	void OnDestroy() {
		// Keeps the lane's live count in Enemies in step, which goEnemies and the win check below
		// rely on.
		enemies.GetComponent<Enemies> ().enemiesCount [enemyColumn]--;

		level = PlayerPrefs.GetInt ("level");
		enemyCount = enemies.GetComponent<Enemies> ().enemyCount;
		// Only enemies that did not reach the end raise the level's kill count.
		if (takeLife == false) {
			gameRules.GetComponent<GameRules>().killLevel++;
		}
		levelEnemies = gameRules.GetComponent<Levels> ().LevelEnemies (level);
		// Win only when all four lanes are empty, Enemies has spawned the whole level list, and
		// the game is not already won or lost.
		if (enemies.GetComponent<Enemies> ().enemiesCount [0] == 0 &&
			enemies.GetComponent<Enemies> ().enemiesCount [1] == 0 &&
			enemies.GetComponent<Enemies> ().enemiesCount [2] == 0 &&
			enemies.GetComponent<Enemies> ().enemiesCount [3] == 0 &&
			levelEnemies.Length == enemyCount && 
			gameRules.GetComponent<Levels> ().win == false &&
			gameRules.GetComponent<Levels> ().lose == false) {
			gameRules.GetComponent<Levels> ().PlayerWin ();
		}
	}
	#region Touches
	void OnMouseDown() {
		spellActive = player.GetComponent<Player> ().spellActive;
		touches = PlayerPrefs.GetInt ("touches");
		popupMenu = gameRules.GetComponent<GameRules> ().popupMenu;
		// Taps deal damage only with no popup open, no spell active and a positive touches value.
		if (popupMenu == false && spellActive == false && touches > 0) {
			enemies.GetComponent<Enemies> ().damageColorBase = true;
			// Resets the color mode so tap damage uses this enemy's colorType; touch force comes
			// from playerLevel / 10, so level 25 uses entry 2.
			GetDamage (player.GetComponent<Player> ().playerTouchForce [PlayerPrefs.GetInt ("playerLevel") / 10]);
			if (PlayerPrefs.GetInt ("sound") == 1) {
				AudioSource[] audioSources;
				audioSources = GetComponents <AudioSource> ();
				// The hit sound plays only if the tap did not bring health to zero or below.
				if (health > 0) {
					unitAudio = audioSources [0];
					unitFX1 = unitAudio.clip;
					unitAudio.PlayOneShot (unitFX1);
				}
			}
		}
	}
	#endregion
	//нанесение урона монстру
	public void GetDamage(int damage) {
		// popupType picks where the damage text appears and where it floats to; types 0 and 1 use
		// different offsets above and in front of the enemy.
		if (popupType == 0) {
			damageTextObj = Instantiate (damageText, new Vector3 (transform.position.x, transform.position.y + 0.8f, transform.position.z + 0.28f), Quaternion.identity, damagesField.transform);
			damageTextObj.GetComponent<TextPopup> ().target = new Vector3 (transform.position.x, transform.position.y + 1f, transform.position.z + 0.35f);
		} 
		if (popupType == 1) {
			damageTextObj = Instantiate (damageText, new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z + 0.9f), Quaternion.identity, damagesField.transform);
			damageTextObj.GetComponent<TextPopup> ().target = new Vector3 (transform.position.x, transform.position.y + 1.4f, transform.position.z + 1.25f);

		}
		// In base mode the color comes from colorType; otherwise from damageColorType + 2 in the
		// shared damageColor table.
		if(enemies.GetComponent<Enemies>().damageColorBase == true) {
			damageTextObj.GetComponent<Text>().color = enemies.GetComponent<Enemies>().damageColor[colorType];
		} else {
			damageTextObj.GetComponent<Text>().color = enemies.GetComponent<Enemies>().damageColor[enemies.GetComponent<Enemies>().damageColorType + 2];
		}
			damageTextObj.transform.rotation = Quaternion.AngleAxis (56.290f, Vector3.right);
		
		damageTextObj.GetComponent<Text> ().text = "- " + damage.ToString ();
		// Starts the damage animation that Update checks to pause movement.
		animator.SetTrigger ("Take Damage");
		// Death is not handled here: the next Update sees health at zero or below and runs the
		// death block.
		health = health - damage;
	}
}
