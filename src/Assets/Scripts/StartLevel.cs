/*
 * Hides the loading slider on start, and loads the "game" scene through GameData when
 * StartGameLevel is called.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour {

    public GameObject loadingSlider;

    public GameObject mainCanvas;
    // Use this for initialization
    void Start () {
        loadingSlider.gameObject.SetActive(false);
    }
	
	public void StartGameLevel () {
       mainCanvas.GetComponent<GameData>().LoadScene("game");
    }
}
