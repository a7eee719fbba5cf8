/*
 * Starts a game from the menu by loading the scene variant that matches the screen's aspect ratio,
 * or first opens the helper if it has never been shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {

    public Slider loadingSlider;
    public GameObject mainCanvas;
    /// <summary>
    /// This is a GameObject holding PlayerMenus, separate from Unity's PlayerPrefs class.
    /// </summary>
    public GameObject playerPrefs;

    public string aspectRatio;

    void Start () {
        loadingSlider.gameObject.SetActive(false);

    }

    public void StartLevel ()
    {
        // The method returns without loading here, so the level only starts on a later call once
        // the "helper" key exists.
        if (!PlayerPrefs.HasKey("helper"))
        {
            playerPrefs.GetComponent<PlayerMenus>().StartHelper("start", null);
            return;
        }

        Debug.Log("Camera.main.aspect - " + Camera.main.aspect);
        // This is width over height, scaled by 10000 and rounded. A 9:16 portrait screen gives
        // 0.5625 and so 5625, which falls in the first range.
        float aspect = Mathf.Round(Camera.main.aspect * 10000);
        Debug.Log("aspect - " + aspect);
 
        // The ranges don't overlap, so their order doesn't matter. Any value outside all of them,
        // such as a landscape screen above 10000, loads the 9x16 scene.
        if (aspect <= 5640 && aspect >= 5610)                                               // 9:16
        {
            Debug.Log("9:16");
            aspectRatio = "9x16";
        }
        else if (aspect <= 5040 && aspect >= 4980)                                          // 1:2
        {
            Debug.Log("1:2");
            aspectRatio = "1x2";
        }
        else if (aspect <= 4770 && aspect >= 4670)                                          // 9:19
        {
            Debug.Log("9:19");
            aspectRatio = "9x19";
        }
        else if (aspect <= 4900 && aspect >= 4800)                                          // 9:18.5
        {
            Debug.Log("9:18.5");
            aspectRatio = "9x18.5";
        }
        else if (aspect <= 4650 && aspect >= 4600)                                          // 9:19.5
        {
            Debug.Log("9:19.5");
            aspectRatio = "9x19.5";
        }
        else if (aspect <= 6350 && aspect >= 6200 )                                         // 10:16
        {
            Debug.Log("10:16");
            aspectRatio = "10x16";
        }
        else
        {
            Debug.Log("9:16");
            aspectRatio = "9x16";
        }

        // For example, a 9:19.5 screen gives about 4615 and loads "game9x19.5".
        mainCanvas.GetComponent<GameData>().LoadScene("game" + aspectRatio);
    }
	
}
