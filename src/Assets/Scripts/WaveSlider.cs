/*
 * Counts down to the next enemy wave on a slider and a seconds label, then calls
 * Enemies.StartWave. ActiveSlider must run before Update first reaches the slider, since it is
 * what fetches mySlider.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WaveSlider : MonoBehaviour
{
    private float timer;
    public Text perText;
    public GameObject waveTimerBlock;
    public GameObject playerFields;
    public GameObject gameRules;
    public GameObject waveSliderText;
    public GameObject enemies;
    private bool _showSeconds = true;
    public bool isPaused;
    private Slider mySlider;
    private float pausedTimer = 0;
    float waveTime = 3;
    // Use this for initialization
    void Start()
    {
       
    }

    /// <summary>
    /// Starts a countdown of nextWave seconds; timer begins at one frame's delta, not at zero.
    /// </summary>
    public void ActiveSlider(int nextWave)
    {
        waveTime = nextWave;
        mySlider = GetComponent<Slider>();
        Debug.Log("Active slider");
        timer = Time.deltaTime;
        pausedTimer = 0;
        waveSliderText.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        if (_showSeconds)
        {
            if (!isPaused)
            {
                timer += Time.deltaTime;
                // A pause grows timer, waveTime and pausedTimer together, so the ratio holds. With
                // waveTime 3 and timer 1 it is 2/3; after a 2 s pause (timer 3, waveTime 5,
                // pausedTimer 2) it is still 2/3.
                mySlider.value = (waveTime - timer) / (waveTime - pausedTimer);
                // The % applies to timer alone, and Convert.ToInt32 rounds, so the wave starts
                // with about 0.5 s left: waveTime 3 and timer 2.6 give 0.4, which rounds to 0.
                int sec = System.Convert.ToInt32(waveTime - timer % 60);
                if (sec != 0)
                {
                    waveSliderText.GetComponent<Text>().text = sec.ToString() + " s";
                }
                else
                {
                    waveSliderText.SetActive(false);
                    waveTimerBlock.SetActive(false);
                    enemies.GetComponent<Enemies>().StartWave();
                }
            }
            else
            {
                pausedTimer += Time.deltaTime;
                timer += Time.deltaTime;
                waveTime += Time.deltaTime;
            }
        }
    }
}
