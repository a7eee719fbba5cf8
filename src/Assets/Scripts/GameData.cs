/*
 * Picks one of six screen layouts from the main camera's aspect ratio, then runs scene changes
 * behind a loading screen for that layout. Start sets screenType and the aspectRatio suffix. Every
 * later call indexes the six parallel arrays (menuTypes, MainWindow, LoadWindow, loadingSlider,
 * loadingText, localization) with that same screenType, so each array needs an entry at every
 * index a device can reach. LoadLevels, LoadMainMenu, LoadGame and NextLevel all go through
 * LoadScene. LoadScene swaps the main window for the loading window and starts LoadNewScene, which
 * fills the slider while Unity loads the scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
    public string loadingSceneName;
    /// <summary>
    /// Six slots, one per screenType value set in Start; the other layout arrays below are indexed
    /// the same way.
    /// </summary>
    public GameObject[] menuTypes = new GameObject[6];
    public Text[] loadingText = new Text[6];
    public Slider[] loadingSlider = new Slider[6];
    public GameObject[] MainWindow = new GameObject[6];
    public GameObject[] LoadWindow = new GameObject[6];
    public GameObject[] localization = new GameObject[6];
    public GameObject MainEnvironment;
    public GameObject RightPanel;
    /// <summary>
    /// Ten rows of nine values, each row rising from left to right.
    /// </summary>
    public int[,] spellsPrice = new int[,] {
          { 3000, 4000, 5000 ,6000 ,7000 ,8000 ,9000 ,10000 ,11000},
          { 4000, 5000 ,6000, 7000 ,8000 ,9000 ,10000 ,12000 ,14000},
          { 4000, 5000 ,6000 ,8000 ,10000 ,12000 ,14000 ,16000 ,18000},
          { 5000, 6000 ,7000 ,9000 ,11000 ,13000 ,15000 ,17000 ,19000},
          { 5000, 6000 ,7000 ,9000 ,11000 ,13000 ,15000 ,17000 ,19000},
          { 6000, 7000 ,8000 ,10000 ,12000 ,14000 ,16000 ,18000,20000},
          { 6000, 7000 ,9000 ,11000 ,13000 ,15000 ,17000, 19000, 21000},
          { 7000, 8000 ,10000 ,12000 ,14000 ,16000 ,18000 ,20000 ,22000},
          { 8000, 9000 ,11000 ,13000 ,15000 ,17000 ,19000 ,21000, 25000},
          { 10000, 12000 ,14000 ,16000 ,18000 ,20000 ,22000 ,25000 ,30000}
       };
    public Sprite[] levels = new Sprite[10];
    private int language;
    private Button btn;

    public string aspectRatio;
    /// <summary>
    /// Index 0 to 5 into the layout arrays; it stays 0 unless Start matches one of the other
    /// ranges.
    /// </summary>
    private int screenType;
    private bool loadScene;

    public void Start()
    {

        // Width over height is scaled by 10000 and rounded so the bands below can be whole
        // numbers; a 1080 by 1920 portrait screen gives 0.5625, so 5625, which falls in the first
        // band and picks screenType 0. The bands do not overlap, so their order does not change
        // the result.
        var aspect = Mathf.Round(Camera.main.aspect * 10000);
        Debug.Log("aspect - " + aspect);
        if (aspect <= 5640 && aspect >= 5610)
        {
            Debug.Log("9:16");
            aspectRatio = "9x16";
            screenType = 0;
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        else if (aspect <= 5040 && aspect >= 4980)
        {
            Debug.Log("1:2");
            aspectRatio = "1x2";
            screenType = 1;
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        else if (aspect <= 4770 && aspect >= 4670)
        {
            Debug.Log("9:19");
            aspectRatio = "9x19";
            screenType = 2;
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        else if (aspect <= 4900 && aspect >= 4800)
        {
            Debug.Log("9:18.5");
            aspectRatio = "9x18.5";
            screenType = 3;
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        else if (aspect <= 4650 && aspect >= 4600)
        {
            Debug.Log("9:19.5");
            aspectRatio = "9x19.5";
            screenType = 4;
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        else if (aspect <= 6350 && aspect >= 6200)
        {
            Debug.Log("10:16");
            aspectRatio = "10x16";
            screenType = 5;
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        else
        {
            // An aspect outside every band reports 9x16 but leaves screenType at its current
            // value, which is 0 on a fresh component, so layout 0 is shown.
            Debug.Log("9:16");
            aspectRatio = "9x16";
            if (menuTypes[screenType] != null)
            {
                menuTypes[screenType].SetActive(true);
            }
        }
        Debug.Log("screenType - " + screenType);
        Debug.Log("loadingSlider.Length - "+ loadingSlider.Length);
        Debug.Log("loadingText.Length - " + loadingText.Length);
        Debug.Log("MainWindow.Length - " + MainWindow.Length);
        Debug.Log("LoadWindow.Length - " + LoadWindow.Length);
        Debug.Log("localization.Length - " + localization.Length);

        // The second argument is the log's context object, so selecting this message in the Unity
        // console highlights the slider for the chosen layout.
        Debug.Log("loadingSlider", loadingSlider[screenType]);
    }

    public void LoadLevels()
    {
        LoadScene("levels");
    }

    public void LoadMainMenu()
    {
        LoadScene("main menu");
    }

    public void LoadGame()
    {
        // The scene name carries the layout suffix, for example game9x16 or game9x19.5, so each
        // layout loads its own game scene.
        LoadScene("game" + aspectRatio);
    }

    public void NextLevel()
    {
        // Reads level with a default of 0; values up to 91 are raised by one before the game scene
        // loads, so 91 becomes 92, and at 92 or above the call does nothing.
        if (PlayerPrefs.GetInt("level") <= 91)
        {
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
            LoadScene("game" + aspectRatio);
        }
    }

    /// <summary>
    /// The parameter hides the loadingSceneName field, so the argument picks the scene and the
    /// field is left unchanged. All five layout arrays used here must hold an object at screenType,
    /// or this throws before the load starts.
    /// </summary>
    public void LoadScene(string loadingSceneName)
    {
        MainWindow[screenType].SetActive(false);
        if (RightPanel != null)
        {
            RightPanel.SetActive(false);
        }
        if (MainEnvironment != null)
        {
            MainEnvironment.SetActive(false);
        }
        LoadWindow[screenType].SetActive(true);
        loadingSlider[screenType].gameObject.SetActive(true);

        // language selects a row of the Localization translations table, and column 54 is the
        // entry shown as the first loading text; an unset preference reads as 0.
        language = PlayerPrefs.GetInt("language");

        loadingText[screenType].text = localization[screenType].GetComponent<Localization>().translations[language, 54];
        StartCoroutine(LoadNewScene(loadingSceneName));
    }
    IEnumerator LoadNewScene(string sceneName)
    {
        AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            // Unity reports loading progress up to 0.9 before the scene activates, so dividing by
            // 0.9 maps it to 0..1. A progress of 0.45 becomes 0.5, the slider moves to half and
            // the text reads 50%. The first pass runs at once inside StartCoroutine, so this
            // percentage replaces the translated text set in LoadScene.
            float progress = Mathf.Clamp01(async.progress / 0.9f);

            loadingSlider[screenType].value = progress;

            loadingText[screenType].text = Mathf.RoundToInt(progress * 100) + "%";

            // Waits one frame between updates until the operation reports that it is done.
            yield return null;
        }
    }
}
