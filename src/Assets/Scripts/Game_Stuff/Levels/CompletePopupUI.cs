/*
 * Animates a level-complete popup through a chain of coroutines. Start waits, scales the panel in
 * with an overshoot, starts the button pop-in alongside, fades in the title and then starts Score.
 * Score counts up the experience figure and hands off to InfoNum. InfoNum counts kills and coins,
 * then StarScale pops in up to three stars according to winLevel. Each counter advances one step
 * per frame, with a looping sound if the "sound" preference is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CompletePopupUI : MonoBehaviour
{
    public GameObject 
        popupPanel,
        textCompleteObj,
        textScoreObj,
        textScoreNumObj;
    public Text
        textComplete,
        textScore,
        textScoreNum;
    public GameObject[] stars;
    /// <summary>
    /// starsFX is created with three empty slots.
    /// </summary>
    public GameObject[] starsFX = new GameObject[3];
    public GameObject[] buttons;
    public Transform
        pos_01,
        pos_02,
        pos_03;
    /// <summary>
    /// Totals for the finished level that drive the counters. winLevel (0 to 3) decides how many
    /// stars appear.
    /// </summary>
    public int
        killsLevel,
        expLevel,
        coinsLevel,
        winLevel;

    public AudioSource unitAudio;
    public AudioClip unitFX1, unitFX2, unitFX3;

    // info panel
    public Text
       death,
       length,
       money;


    void Awake() {
        textCompleteObj.SetActive(true);
        textScoreObj.SetActive(true);
        textScoreNumObj.SetActive(true);
        
        // At least two AudioSource components are required. The second one plays the star sound,
        // and its assigned clip becomes unitFX1.
        AudioSource[] audios = GetComponents<AudioSource>();

        unitAudio = audios[1];
        unitFX1 = unitAudio.clip;
    }


    /// <summary>
    /// Totals 0.5s before the panel scales and another 0.3s before the buttons and title start.
    /// </summary>
    IEnumerator Start() {
        yield return new WaitForSeconds(.2f);

        yield return new WaitForSeconds(0.3f);
        popupPanel.transform.DOScale(Vector3.one, .35f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(ButtonScale());

        // Text complete
        textComplete.DOFade(1f, .5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.5f);

        // Run score counter
        StartCoroutine(Score());


        
    }

    IEnumerator Score() {
        textScore.DOFade(1f, .5f).SetEase(Ease.Linear);
        textScoreNum.DOFade(1f, .5f).SetEase(Ease.Linear);

        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponent<AudioSource>().Play();
        }
        // Steps of 10, so the last value shown is the largest multiple of 10 not above expLevel;
        // for expLevel 25 it shows 0, 10, 20.
        for (int i = 0; i <= expLevel; i=i+10) {
            textScore.text = i.ToString();
            yield return null;
        }

        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponent<AudioSource>().Stop();
        }

        // Started only after the score loop ends, so the info counters follow the score.
        StartCoroutine(InfoNum());
    }

    IEnumerator StarScale() {
        if (stars[0] != null) {
            // Star 1 needs winLevel of at least 1, star 2 at least 2, and star 3 exactly 3. A null
            // slot is skipped without a wait.
            if (winLevel > 0) {
                if (PlayerPrefs.GetInt("sound") == 1) {
                    unitAudio.PlayOneShot(unitFX1);
                }
                stars[0].transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.35f);
            }
        }

        if (stars[1] != null) {
            if (winLevel > 1) {
                if (PlayerPrefs.GetInt("sound") == 1) {
                    unitAudio.PlayOneShot(unitFX1);
                }
                stars[1].transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.35f);
            }
        }
        
        if (stars[2] != null) {
            if (winLevel == 3) {
                if (PlayerPrefs.GetInt("sound") == 1) {
                    unitAudio.PlayOneShot(unitFX1);
                }
                stars[2].transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    IEnumerator ButtonScale() {
        for (int i=0; i < buttons.Length; i++) {
            if (buttons[i] != null) {
                // When the saved level is 91, the second button stays hidden. Every other non-null
                // button is shown and scaled in, one per frame.
                if (PlayerPrefs.GetInt("level") == 91 && i == 1) {
                    buttons[i].SetActive(false);
                }
                else {
                    buttons[i].SetActive(true);
                    buttons[i].transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
                }
            }
            yield return null;
        }
    }

    IEnumerator InfoNum() {
        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponent<AudioSource>().Play();
        }
        // Counts kills by 1, so the final value equals killsLevel.
        for (int i = 0; i <= killsLevel; i++) {
            death.text = i.ToString();
            yield return null;
        }
        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponent<AudioSource>().Stop();
        }



        if (PlayerPrefs.GetInt("sound") == 1) {
            GetComponent<AudioSource>().Play();
        }
        // Coins count by 10 and end on the largest multiple of 10 not above coinsLevel.
        for (int i = 0; i <= coinsLevel; i=i+10) {
            money.text = i.ToString();
            yield return null;
        }
        GetComponent<AudioSource>().Stop();



        // Stars appear only after both info counters have finished.
        StartCoroutine(StarScale());
    }

    static string ChangeScore(int myScore) {
        return string.Format("{0:n0}", myScore);
    }
}
