/*
 * Plays the attached AudioSource at start only when the saved "sound" setting equals 1.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    void Start()
    {
		if (PlayerPrefs.GetInt("sound") == 1) {
			GetComponent<AudioSource>().Play();
		}
    }
}
