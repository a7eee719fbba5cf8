/*
 * Runs the match flow around the player and enemies: a first-run tutorial or a ready popup, then a
 * go popup that starts the enemy wave timer, plus icon pulses, kill combos and spell lookups.
 * Start either opens the helper, which clears goStatus, or shows ready and sets readyTimer one
 * second ahead. EndHelper for helper_game restores both, and Update fires go once after that time
 * has passed while goStatus is true. Setting coinsScale or gemsScale, as Gems does for gems,
 * starts a per-frame pulse in Update. Gems also pauses its timer on popupMenu. Each EnemyKill call
 * schedules an EndCombo coroutine that later resets the combo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameRules : MonoBehaviour
{
    public GameObject readyText;
    public GameObject goText;
    /// <summary>
    /// 1-based index into spells, read by GetSpell.
    /// </summary>
    public int activeSpell;

    public GameObject[] spells = new GameObject[10];
    public GameObject[] spellsButtons = new GameObject[3];

    public GameObject coinsIcon;
    public GameObject gemsIcon;
    public GameObject spellTimerBlock;
    public GameObject spellTimer;
    public GameObject waveTimer;
    public GameObject goodObject;
    public GameObject greatObject;
    public GameObject wowObject;
    public GameObject comboObject;
    public GameObject comboOne;
    public GameObject comboFirst;
    public GameObject comboSecond;
    public AudioClip enemyDie;

    /// <summary>
    /// Sprites for the digits 0 to 9, indexed by digit in EnemyKill.
    /// </summary>
    public Sprite[] comboNumbers = new Sprite[10];
    public Sprite[] levelsIcons = new Sprite[10];
    public Sprite[] spellsIcons = new Sprite[10];

    public bool coinsScale;
    public bool gemsScale;
    public bool popupMenu;

    public int killLevel;
    public int coinsLevel;
    public int expLevel;

    /// <summary>
    /// Ten by ten tables whose rows rise from left to right.
    /// </summary>
    public int[,] spellsLevelsPrice = new int[,] {
          {70, 90, 110 ,130 ,150 ,170 ,190 ,210 ,230,250},
          {60, 70 ,80, 90 ,100 ,110 ,120 ,130 ,140,150},
          {70, 80 ,90 ,100 ,110 ,120 ,130 ,140 ,150,160},
          {90, 100 ,110 ,120 ,130 ,140 ,150 ,160 ,170,180},
          {100, 110 ,120 ,130 ,140 ,150 ,160 ,170 ,180,190},
          {100, 110 ,120 ,130 ,140 ,150 ,160 ,170 ,180,190},
          {120, 130 ,140 ,150 ,160 ,170 ,180 ,190 ,200,210},
          {130, 140 ,150 ,160 ,170 ,180 ,190 ,200 ,210,220},
          {120, 130 ,140 ,150 ,160 ,170 ,180 ,190 ,200,210},
          {150, 160 ,170 ,180 ,190 ,200 ,210 ,220 ,230,240}
       };
    public int[,] spellsLevelsForce = new int[,] {
          { 150, 180, 210, 240 ,270 ,300 ,330 ,360 ,390,420},
          { 90, 100 ,110, 120 ,130 ,140 ,150 ,160 ,170,180},
          { 70, 75 ,80 ,85 ,90 ,95 ,100 ,105 ,110,115},
          { 170, 180 ,190 ,200 ,210 ,220 ,230 ,240 ,250,260},
          { 280, 310 ,340 ,370 ,400 ,430 ,460 ,490 ,520,550},
          { 130, 135 ,140 ,145 ,150 ,155 ,160 ,165 ,170,180},
          { 300, 320 ,340 ,360 ,380 ,400 ,420 ,440 ,460,480},
          { 340, 360 ,380 ,400 ,420 ,440 ,460 ,480 ,500,520},
          { 250, 260 ,270 ,280 ,290 ,300 ,310 ,320 ,330,340},
          { 410, 430 ,450 ,470 ,490 ,510 ,530 ,550 ,570,590}
       };
    /// <summary>
    /// Every row holds the same steps, 5 to 9 in pairs.
    /// </summary>
    public int[,] spellsTime = new int[,] {
          { 5, 5, 6, 6, 7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6, 6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9},
          { 5, 5 ,6 ,6 ,7 ,7 ,8 ,8 ,9,9}
       };

    public float readyTimer;
    /// <summary>
    /// Starts true so that, without the helper, Update shows go once readyTimer passes; StartHelper
    /// clears it and only EndHelper for helper_game sets it again.
    /// </summary>
    public bool goStatus = true;

    public GameObject helper;

    private bool coinsDecrease;
    private bool gemsDecrease;
    private AudioSource unitAudio;
    private AudioClip unitFX1;
    private AudioClip unitFX2;
    private AudioClip unitFX3;
    public GameObject playerFields;
    public GameObject enemies;
    /// <summary>
    /// Seconds since the last EnemyKill call; previousKill starts at 0, so the first call measures
    /// from the start of the game clock.
    /// </summary>
    private float newKill;
    private float previousKill;
    /// <summary>
    /// A kill counts toward the combo only if it comes less than this many seconds after the
    /// previous kill.
    /// </summary>
    private float differenceKill = 5f;
    private int comboCount = 0;
    private int comboValue;
    private int comboValueCheck;
    private bool comboStatus = false;
    /// <summary>
    /// Delay in seconds between the go popup and the start of the enemy wave timer.
    /// </summary>
    public float secWave = 2f;
    /// <summary>
    /// How long a combo survives with no further kill before EndCombo clears it; it is just under
    /// differenceKill, so a gap long enough to miss the combo has usually reset it already.
    /// </summary>
    public float sec = 4.9f;

    public void Start()
    {
        if (!PlayerPrefs.HasKey("helper_game"))
        {
            StartHelper("helper_game");
        }
        else
        {
            readyText.GetComponent<PopupMessages>().Activate();
            readyTimer = Time.time + 1f;
        }
        // The start clip plays only when both the sound and music preferences are 1, and it comes
        // from the first AudioSource in component order.
        if ((PlayerPrefs.GetInt("sound") == 1) && (PlayerPrefs.GetInt("music") == 1))
        {
            var audios = GetComponents<AudioSource>();
            unitAudio = audios[0];
            unitFX1 = unitAudio.clip;
            unitAudio.PlayOneShot(unitFX1);
        }
    }

    /// <summary>
    /// Clears the player's helperClose flag and goStatus so Update cannot fire go while the helper
    /// shows this type; obj is passed through to Helper unchanged.
    /// </summary>
    public void StartHelper(string type, GameObject obj = null)
    {
        playerFields.GetComponent<Player>().helperClose = false;
        goStatus = false;
        helper.SetActive(true);
        helper.GetComponent<Helper>().HelperExec(type, obj);
    }

    public void PausedWaveTimer()
    {
        Debug.Log("pausedWaveTimer");
        waveTimer.GetComponent<WaveSlider>().isPaused = true;
    }

    public void ResumeWaveTimer()
    {
        waveTimer.GetComponent<WaveSlider>().isPaused = false;
    }

    // Update is called once per frame
    public void Update()
    {
        // Fires once per ready cycle because goStatus is cleared in the same frame; popupMenu is
        // cleared too, so scripts that pause on it resume.
        if ((Time.time > readyTimer)
            &&
            (goStatus == true))
        {
            goText.GetComponent<PopupMessages>().Activate();
            popupMenu = false;
            goStatus = false;
            
            StartCoroutine(StartGameActivity());
        }

        // A new coins pulse requested while the icon is still shrinking is dropped rather than
        // restarted.
        if ((coinsScale == true) && (coinsDecrease == true))
        {
            coinsScale = false;
        }
        // Grows the icon by 0.01 per frame, not scaled by deltaTime, until its x scale passes 1.1;
        // from 1.0 that takes about ten frames. Then the shrink branch below runs in the same
        // frame and steps the icon back down to 1.
        if ((coinsScale == true) && (coinsDecrease == false))
        {
            if (coinsIcon.transform.localScale.x <= 1.1f)
            {
                coinsIcon.transform.localScale += new Vector3(0.01f, 0.01f, 0);
            }
            else
            {
                coinsScale = false;
                coinsDecrease = true;
            }
        }
        if ((coinsDecrease == true) && (coinsScale == false))
        {
            if (coinsIcon.transform.localScale.x > 1f)
            {
                coinsIcon.transform.localScale -= new Vector3(0.01f, 0.01f, 0);
            }
            else
            {
                coinsDecrease = false;
            }
        }

        // Same grow-then-shrink pulse as the coins icon, driven by gemsScale, which Gems sets when
        // a collected gem reaches its target.
        if ((gemsScale == true) && (gemsDecrease == true))
        {
            gemsScale = false;
        }
        if ((gemsScale == true) && (gemsDecrease == false))
        {
            if (gemsIcon.transform.localScale.x <= 1.1f)
            {
                gemsIcon.transform.localScale += new Vector3(0.01f, 0.01f, 0);
            }
            else
            {
                gemsScale = false;
                gemsDecrease = true;
            }
        }
        if ((gemsDecrease == true) && (gemsScale == false))
        {
            if (gemsIcon.transform.localScale.x > 1f)
            {
                gemsIcon.transform.localScale -= new Vector3(0.01f, 0.01f, 0);
            }
            else
            {
                gemsDecrease = false;
            }
        }
    }
    /// <summary>
    /// Waits secWave seconds after go, then asks Enemies to start its wave timer.
    /// </summary>
    IEnumerator StartGameActivity()
    {
        yield return new WaitForSeconds(secWave);
        enemies.GetComponent<Enemies>().ActiveWaveTimer();
    }

    public GameObject GetSpell()
    {
        // activeSpell is 1-based: a value of 1 returns spells[0], and 0 or a value above the array
        // length throws.
        return spells[(activeSpell - 1)];
    }

    public void ActiveSpellTimer()
    {
        spellTimerBlock.SetActive(true);
        spellTimer.GetComponent<SpellsSlider>().ActiveSlider();
    }

    public void CloseMenu()
    {
        // Plays the clip of the second AudioSource, so the object needs at least two; unlike
        // Start, only the sound preference is checked here.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            var audios = GetComponents<AudioSource>();
            unitAudio = audios[1];
            unitFX2 = unitAudio.clip;
            unitAudio.PlayOneShot(unitFX2);
        }
    }
    public void EndHelper(string type)
    {
        helper.SetActive(false);
        popupMenu = false;
        // Closing any helper re-enables the player's input flags. Only helper_game restarts the
        // ready sequence; the other cases just store a flag under their own key.
        playerFields.GetComponent<Player>().warClick = true;
        playerFields.GetComponent<Player>().helperClose = true;

        switch (type)
        {
            case "helper_game":
                goStatus = true;
                PlayerPrefs.SetInt("helper_game", 1);
                readyText.GetComponent<PopupMessages>().Activate();
                readyTimer = Time.time + 1f;
                break;
            case "monster":
                PlayerPrefs.SetInt("helper_monster", 1);
                break;
            case "coins":
                PlayerPrefs.SetInt("helper_coins", 1);
                break;
            case "touches":
                PlayerPrefs.SetInt("helper_touches", 1);
                break;
        }
    }
    public void EnemyKill()
    {
        // Gap since the previous kill in seconds: for kills at 10 s and 13 s it is 3, below
        // differenceKill, so the combo count rises.
        newKill = Time.time - previousKill;
        previousKill = Time.time;

        if (newKill < differenceKill)
        {
            comboCount++;
            // Popups fire only at the exact counts 7, 10 and 12, so each one shows at most once
            // per combo.
            if (comboCount == 7)
            {
                goodObject.GetComponent<PopupMessages>().Activate();
                goodObject.SetActive(true);
            }
            else if (comboCount == 10)
            {
                greatObject.GetComponent<PopupMessages>().Activate();
            }
            else if (comboCount == 12)
            {
                wowObject.GetComponent<PopupMessages>().Activate();
            }
            // The counter appears from the sixth quick kill on.
            if (comboCount > 5)
            {
                comboObject.SetActive(true);
                if (comboCount >= 10)
                {
                    comboOne.SetActive(false);
                    comboFirst.SetActive(true);
                    comboSecond.SetActive(true);

                    // Two digits are shown for 10 and above: for 23 the tens digit is 23 / 10 % 10
                    // = 2 and the ones digit is 23 % 10 = 3. Counts of 100 or more show only their
                    // last two digits.
                    comboValue = comboCount / 10 % 10;
                    comboSecond.GetComponent<SpriteRenderer>().sprite = comboNumbers[comboCount % 10];
                    comboFirst.GetComponent<SpriteRenderer>().sprite = comboNumbers[comboValue];
                }
                else
                {
                    comboFirst.SetActive(false);
                    comboSecond.SetActive(false);

                    comboOne.SetActive(true);
                    // Counts 6 to 9 use a single sprite indexed by the count itself.
                    comboOne.GetComponent<SpriteRenderer>().sprite = comboNumbers[comboCount];
                }

                comboObject.GetComponent<AudioSource>().Play();
            }
        }

        // Every kill, quick or slow, schedules a check with the count as it stands now.
        StartCoroutine(EndCombo(comboCount));
    }
    /// <summary>
    /// After sec seconds the combo ends only if no kill has changed the count in the meantime. With
    /// kills at 10 s and 13 s, the check from 10 s sees a new count at 14.9 s and does nothing,
    /// while the check from 13 s resets the combo at 17.9 s if no kill came. The parameter hides
    /// the comboValueCheck field.
    /// </summary>
    IEnumerator EndCombo(int comboValueCheck)
    {
        yield return new WaitForSeconds(sec);
        if (comboValueCheck == comboCount)
        {
            comboCount = 0;
            comboObject.SetActive(false);
        }

    }
}
