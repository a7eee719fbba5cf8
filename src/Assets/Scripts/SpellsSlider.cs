/*
 * Runs the countdown bar for an active spell. ActiveSlider reads the spell number from GameRules
 * and its level from PlayerPrefs, looks up the duration, and then starts a DOTween animation that
 * drains the slider from 1 to 0. Each frame, Update refreshes a percentage label and a seconds
 * label. The coroutine ends the spell on Player once the time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class SpellsSlider : MonoBehaviour {

    public bool _isLoadingBar = true;
    private bool _showSeconds = true;

    public Text perText;
    private float timer;
    public GameObject spellTimerBlock;
    public GameObject playerFields;
    public GameObject gameRules;

    public GameObject spellSliderText;

    int activeSpell;
    int spellLevel;

    private float spellTime = 3f;

    Slider mySlider;


    void Start () {
        
         
    }

    public void ActiveSlider()
    {
        activeSpell = gameRules.GetComponent<GameRules>().activeSpell;
        Debug.Log("activeSpell - " + activeSpell);

        spellLevel = PlayerPrefs.GetInt("spell_" + activeSpell + "_level");
        Debug.Log("spellLevel - " + spellLevel);

        // Both indexes are one-based values shifted down to zero, so spell 2 at level 3 reads
        // spellsTime[1, 2].
        spellTime = gameRules.GetComponent<GameRules>().spellsTime[activeSpell - 1, spellLevel - 1];

        mySlider = GetComponent<Slider>();

        StartCoroutine(SliderAnim());
        // The seconds counter restarts here, starting from one frame's delta rather than from
        // zero.
        timer = Time.deltaTime;

        spellSliderText.SetActive(true);

    }




    IEnumerator SliderAnim()
    {
        // A zero-duration tween snaps the slider to full before the timed drain starts.
        mySlider.DOValue(1f, 0).SetEase(Ease.Linear);
        mySlider.DOValue(0f, spellTime).SetEase(Ease.Linear);                                              // animation

        yield return new WaitForSeconds(spellTime);

        // The effect ends only if the drain has actually reached 0 by the time the wait finishes.
        if (mySlider.value == 0f)                                                                
        {
            playerFields.GetComponent<Player>().spellActive = false;                        // stop effect
            spellTimerBlock.SetActive(false);                                               // and slider
        }
    }

    void Update()
    {

        if (_isLoadingBar)                                                                              // timer of slider
        {
            perText.text = (int)(mySlider.value * 100) + "%";
        }

        if (_showSeconds)                                                                               // timer in center of slider
        {
            timer += Time.deltaTime;
            // Convert.ToInt32 rounds to the nearest whole second, with ties going to even. For
            // example, spellTime 3 and timer 1.2 give 1.8, which shows as "2 s".
            int sec = System.Convert.ToInt32(spellTime - timer % 60);
            if (sec != 0)
            {
                spellSliderText.GetComponent<Text>().text = sec.ToString() + " s";                  // set timer in spell slider
            }
            else
            {
                spellSliderText.SetActive(false);
            }
        }
    }

}
