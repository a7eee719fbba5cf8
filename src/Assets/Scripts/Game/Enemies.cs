/*
 * Spawns the level's enemies one by one into four lanes and runs timed waves for them. Start loads
 * the level's enemy list, its spawn interval and a two-column wave table from the Levels
 * component. Update only works while no popup menu is open, the game is neither won nor lost, and
 * startGameActivity is set by ActiveWaveTimer or StartNewWave. Each spawn goes into the array for
 * its lane, and Enemy.OnDestroy lowers that lane's live count. StartWave speeds up spawning until
 * the wave's end time, and Update then restores the level rate and calls StartNewWave to show the
 * timer for the next row.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemies : MonoBehaviour {
	public int damageColorType;
	public GameObject levels;
	public Transform environment;
	private Vector3 position;
	public GameObject gameRules;
	public GameObject helper;
	public GameObject newWave;
	public bool lose;
	public bool win;
	public bool startGameActivity;
	private int column;
	private int type;
	private int level;
	/// <summary>
	/// One row per wave: column 0 is passed to the wave timer slider, and column 1 is how many
	/// seconds the faster spawn rate lasts.
	/// </summary>
	private int[,] levelsWaves;
	public int enemyCount;
	public int[] levelEnemies;
	private bool popupMenu;
	public Color[] damageColor = new Color[14];
	public bool damageColorBase = true;
	public GameObject[] enemyBlock = new GameObject[39];
	/// <summary>
	/// Indexed by the same type number as enemyBlock; each spawned Enemy reads its own entry in
	/// Start and awards it as experience when it dies.
	/// </summary>
	public int[] enemyExperience = new int[] { 20, 20, 10, 10, 30, 40, 50, 60, 30, 30, 40, 40, 20, 40, 50, 70, 80, 30, 40, 30, 60, 60, 80, 120, 150, 30, 40, 40, 60, 70, 80, 40, 70, 70, 30, 30, 40, 40, 60};
	/// <summary>
	/// Spawn point of each lane as x, y, z; the rows differ only in x, so lanes are parallel and
	/// all start at z 5.3.
	/// </summary>
	private float[,] grid = {
		{-2.1f, 0f, 5.3f},
		{-0.9f, 0f, 5.3f},
		{0.3f, 0f, 5.3f},
		{1.5f, 0f, 5.3f}
	};
	/// <summary>
	/// enemiesCount is the number of live enemies in each lane and drops in Enemy.OnDestroy, while
	/// enemiesIndex is the next free slot in that lane's array and only ever grows, so slots are
	/// not reused.
	/// </summary>
	public int[] enemiesCount = new int[5];
	public int[] enemiesIndex = new int[5];
	/// <summary>
	/// Only entry 0 of nextEnemy and enemyRate is read or written here, giving a single spawn timer
	/// for all lanes.
	/// </summary>
	private float[] nextEnemy = new float[5];
	private float[] enemyRate = new float[5];
	public GameObject[] enemiesFirst = new GameObject[50];
	public GameObject[] enemiesSecond = new GameObject[50];
	public GameObject[] enemiesThird = new GameObject[50];
	public GameObject[] enemiesFourth = new GameObject[50];

	private float nextWave;
	private float endWave;
	private int wavesCounter;
	public GameObject WaveTimerBlock;
	public GameObject WaveTimer;
	#region Start
	void Start () {
		level = PlayerPrefs.GetInt ("level");
		levelEnemies = gameRules.GetComponent<Levels> ().LevelEnemies (level);
		lose = gameRules.GetComponent<Levels> ().lose;
		win = gameRules.GetComponent<Levels> ().win;
		// Spawning waits until Time.time passes 3 seconds, even after startGameActivity is set.
		nextEnemy [0] = 3f;
		enemyRate [0] = gameRules.GetComponent<Levels>().EnemyRate(level);
		levelsWaves = gameRules.GetComponent<Levels>().LevelWaves(level);
	}
	#endregion
	public void ActiveWaveTimer() {
		startGameActivity = true;
		WaveTimerBlock.SetActive(true);
		// Shows the timer for the first wave row.
		WaveTimer.GetComponent<WaveSlider>().ActiveSlider(levelsWaves[0,0]);
	}
	public void StartWave() {
		Debug.Log("levelsWaves.Length " + levelsWaves.Length);
		Debug.Log("wavesCounter " + wavesCounter);
		// Length counts every element, so halving it gives the number of rows in the two-column
		// table: 3 waves give 6 elements, 6 / 2 = 3, and waves start while wavesCounter is 0, 1 or
		// 2.
		if(levelsWaves.Length/2 > wavesCounter) {
			Debug.Log ("start wave");
			newWave.SetActive(true);
			// During a wave, enemies come every 0.8 seconds; Update puts back the level rate once
			// endWave has passed.
			enemyRate [0] = 0.8f;
			endWave = Time.time + levelsWaves[wavesCounter,1];
			// endWaveStatus makes Update run its wave-ending step only once per wave.
			endWaveStatus = true;
			wavesCounter++;
		}
		Debug.Log("levelsWaves.Length " + levelsWaves.Length);
		Debug.Log("wavesCounter " + wavesCounter);
	}
	public void StartNewWave() {
		Debug.Log("levelsWaves.Length " + levelsWaves.Length);
		Debug.Log("wavesCounter " + wavesCounter);
		if(levelsWaves.Length/2 > wavesCounter) {
			Debug.Log ("start new wave");
			startGameActivity = true;
			WaveTimerBlock.SetActive(true);
			// StartWave has already advanced wavesCounter, so this reads the next wave's row;
			// after the last row nothing is shown.
			WaveTimer.GetComponent<WaveSlider>().ActiveSlider(levelsWaves[wavesCounter,0]);
		}
		Debug.Log("levelsWaves.Length " + levelsWaves.Length);
		Debug.Log("wavesCounter " + wavesCounter);
	}
	private bool endWaveStatus;
	private GameObject firstEnemy;
	void Update() {
		popupMenu = gameRules.GetComponent<GameRules> ().popupMenu;
		if (popupMenu == false && !lose && !win && startGameActivity) {
			// Ends the current wave: hides the wave banner, restores the normal interval and
			// offers the next wave.
			if(Time.time > endWave && endWaveStatus) {
				newWave.SetActive(false);
				enemyRate [0] = gameRules.GetComponent<Levels> ().EnemyRate (level);
				StartNewWave ();
				endWaveStatus = false;
			}
			// Spawns one enemy when the timer has passed and the level list still has enemies
			// left; enemyCount is the position in that list.
			if (Time.time > nextEnemy [0] && levelEnemies.Length > enemyCount) {
				type = levelEnemies [enemyCount];
				nextEnemy [0] = Time.time + enemyRate [0];
				// The integer Range excludes its upper bound, so column is 0 to 3, matching the
				// four grid rows and lane arrays.
				column = Random.Range (0, 4);
				position = new Vector3(grid[column,0],grid[column,1],grid[column,2]);
				// Each branch stores the new enemy in its lane's next slot, turns it 180 degrees
				// about y, and tells it its lane before its Start runs.
				if (column == 0) {enemiesFirst[enemiesIndex[column]] = Instantiate(enemyBlock[type], position, Quaternion.identity, environment); enemiesFirst[enemiesIndex[column]].transform.rotation = Quaternion.Euler(0f, 180f, 0f); enemiesFirst[enemiesIndex[column]].GetComponent<Enemy>().enemyColumn = column;}
				if (column == 1) {enemiesSecond[enemiesIndex[column]] = Instantiate(enemyBlock[type], position, Quaternion.identity, environment); enemiesSecond[enemiesIndex[column]].transform.rotation = Quaternion.Euler(0f, 180f, 0f); enemiesSecond[enemiesIndex[column]].GetComponent<Enemy>().enemyColumn = column;}
				if (column == 2) {enemiesThird[enemiesIndex[column]] = Instantiate(enemyBlock[type], position, Quaternion.identity, environment); enemiesThird[enemiesIndex[column]].transform.rotation = Quaternion.Euler(0f, 180f, 0f); enemiesThird[enemiesIndex[column]].GetComponent<Enemy>().enemyColumn = column;}
				if (column == 3) {enemiesFourth[enemiesIndex[column]] = Instantiate(enemyBlock[type], position, Quaternion.identity, environment); enemiesFourth[enemiesIndex[column]].transform.rotation = Quaternion.Euler(0f, 180f, 0f); enemiesFourth[enemiesIndex[column]].GetComponent<Enemy>().enemyColumn = column;}

				// Keeps the very first spawned enemy so the monster helper can point at it.
				if (enemyCount == 0) {
					if (column == 0) {firstEnemy = enemiesFirst [enemiesIndex [column]]; }
					if (column == 1) {firstEnemy = enemiesSecond[enemiesIndex[column]]; }
					if (column == 2) {firstEnemy = enemiesThird[enemiesIndex[column]]; }
					if (column == 3) {firstEnemy = enemiesFourth[enemiesIndex[column]]; }
				}
				// The helper starts on the second spawn, pointing at the first enemy, unless the
				// helper_monster flag is 1.
				if (enemyCount == 1 && PlayerPrefs.GetInt ("helper_monster") != 1) {
					gameRules.GetComponent<GameRules>().StartHelper ("monster", firstEnemy);
				}
				enemiesCount [column]++;
				enemiesIndex [column]++;
				enemyCount++;
			}
		}
	}
	#region EnemyMove
	/// <summary>
	/// Does nothing for a lane with no live enemies.
	/// </summary>
	public void goEnemies(int column, float yPosition) {
		if(enemiesCount[column] > 0) {
			if(column == 0) {activeEnemies(enemiesFirst, column, yPosition);}
			if(column == 1) {activeEnemies(enemiesSecond, column, yPosition);}
			if(column == 2) {activeEnemies(enemiesThird, column, yPosition);}
			if(column == 3) {activeEnemies(enemiesFourth, column, yPosition);}
		}
	}
	private void activeEnemies(GameObject[] enemies, int column, float yPosition) {
		if(enemiesCount[column] > 0) {
			// Sets enemyStatus on every remaining enemy in the lane whose y is at or above
			// yPosition; slots of destroyed enemies compare equal to null under Unity's object
			// comparison and are skipped.
			for(var a = 0; a < enemies.Length; a++) {
				if(enemies[a] != null) {
					if(yPosition <= enemies[a].transform.position.y) {
						enemies[a].GetComponent<Enemy>().enemyStatus = true;
					}
				}
			}
		}
	}
	#endregion
}
