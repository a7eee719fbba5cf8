using UnityEngine;

public class Levels : MonoBehaviour {

    public bool
        win,
        lose;
    public GameObject
        winPopup,
        losePopup,
        enemies;

    // Enemy types of the level, in order: more enemies and harder types as levels rise
    public int[] LevelEnemies(int level) {
        int[] levelEnemies = new int[5 + level / 2];
        int top = (level - 1) * 38 / 90;                                // hardest type of the level, 0..38
        for (int i = 0; i < levelEnemies.Length; i++) {
            levelEnemies[i] = Mathf.Max(0, top - i % 5);
        }
        return levelEnemies;
    }

    // Seconds between enemies
    public float EnemyRate(int level) {
        return Mathf.Max(1f, 4f - level * 0.035f);
    }

    // Rows {seconds before the wave, wave length in seconds}
    public int[,] LevelWaves(int level) {
        int[,] levelWaves = new int[1 + level / 30, 2];
        for (int i = 0; i < levelWaves.Length / 2; i++) {
            levelWaves[i, 0] = 15;
            levelWaves[i, 1] = 5 + level / 10;
        }
        return levelWaves;
    }

    // A battle being left (GameData.LoadScene switches its battlefield off) is no win
    public void PlayerWin() {
        if (!enemies.GetComponent<Enemies>().environment.gameObject.activeInHierarchy) {
            return;
        }
        win = true;
        enemies.GetComponent<Enemies>().win = true;
        GetComponent<GameRules>().popupMenu = true;

        int level = PlayerPrefs.GetInt("level");
        int stars = Mathf.Clamp(PlayerPrefs.GetInt("lifes"), 1, 3);
        if (stars > PlayerPrefs.GetInt("level" + level + "_stars")) {
            PlayerPrefs.SetInt("level" + level + "_stars", stars);
        }
        PlayerPrefs.SetInt("currentLevel", Mathf.Min(91, Mathf.Max(PlayerPrefs.GetInt("currentLevel"), level + 1)));

        ShowPopup(winPopup, stars);
    }

    public void PlayerLose() {
        lose = true;
        enemies.GetComponent<Enemies>().lose = true;
        GetComponent<GameRules>().popupMenu = true;

        ShowPopup(losePopup, 0);
    }

    // The popup counts up in its Awake/Start, so its fields are filled before it shows; the wave timer stops
    void ShowPopup(GameObject popup, int stars) {
        GameRules gameRules = GetComponent<GameRules>();
        gameRules.PausedWaveTimer();
        enemies.GetComponent<Enemies>().newWave.SetActive(false);
        CompletePopupUI completePopup = popup.GetComponent<CompletePopupUI>();
        completePopup.killsLevel = gameRules.killLevel;
        completePopup.expLevel = gameRules.expLevel;
        completePopup.coinsLevel = gameRules.coinsLevel;
        completePopup.winLevel = stars;
        popup.SetActive(true);
    }
}
