/*
 * Plays the object's AudioSource at start only when the saved music setting is 1; MusicStart and
 * MusicOff play or stop it on demand.
 */
using UnityEngine;

/// <summary>
/// Music of the game
/// </summary>
public class AudioScript : MonoBehaviour
{
    private void Start()
    {
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void MusicStart()
    {
        GetComponent<AudioSource>().Play();
    }

    public void MusicOff()
    {
        GetComponent<AudioSource>().Stop();
    }
}
