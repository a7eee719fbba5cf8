/*
 * Stores one on/off setting in PlayerPrefs for the button named by the button field, and reads the
 * state from the SwitchOnOff component on the same object. Start aligns the switch with the saved
 * value. ButtonClick writes 1 or 0 and, for music, starts or stops the AudioScript on the object
 * named Music.
 */
using UnityEngine;

/// <summary>
/// Скрипт управления внутриигровыми настройками
/// </summary>
public class Settings : MonoBehaviour
{
    public bool _isOn;                      // определение значений находится ли кнопка во включенном состоянии
    public string button, langText;         // номер кнопки и текст кнопки выбора языка
    private GameObject musicObject;         // аудио-файл игры

    public void Start()
    {
        musicObject = GameObject.Find("Music");

        // The language button is skipped here, so its switch starts as it is set in the scene.
        if (button != "language")
        {
            // A missing key reads as 0, so a setting that was never saved takes the same path as
            // one saved as off.
            if (PlayerPrefs.GetInt(button) != 1)
            {
                GetComponent<SwitchOnOff>()._isOn = true;
                GetComponent<SwitchOnOff>().ButtonClick();
            }
        }
    }

    /// <summary>
    /// Запись значения в настройку игры
    /// </summary>
    public void ButtonClick()
    {
        // The value is copied from the switch, so the switch must update its own state before this
        // runs.
        _isOn = GetComponent<SwitchOnOff>()._isOn;
        Debug.Log("name = " + button);
        if (_isOn)
        {
            Debug.Log("isON = " + _isOn);
            switch (button)
            {
                case "music":
                    PlayerPrefs.SetInt("music", 1);
                    musicObject.GetComponent<AudioScript>().MusicStart();
                    break;
                case "sound":
                    PlayerPrefs.SetInt("sound", 1);
                    break;
                case "notifications":
                    PlayerPrefs.SetInt("notifications", 1);
                    break;
                // Language is stored inverted: the switch on writes 0 and off writes 1.
                case "language":
                    PlayerPrefs.SetInt("language", 0);
                    break;
            }
        }       
        else
        {
            Debug.Log("isON = " + _isOn);
            switch (button)
            {
                case "music":
                    PlayerPrefs.SetInt("music", 0);
                    musicObject.GetComponent<AudioScript>().MusicOff();
                    break;
                case "sound":
                    PlayerPrefs.SetInt("sound", 0);
                    break;
                case "notifications":
                    PlayerPrefs.SetInt("notifications", 0);
                    break;
                case "language":
                    PlayerPrefs.SetInt("language", 1);
                    break;
            }
        }        
    }
}
