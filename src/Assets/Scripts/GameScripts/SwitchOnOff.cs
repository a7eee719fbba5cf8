using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switch of a setting: flips it, saves it through Settings and shows ON / OFF
/// </summary>
public class SwitchOnOff : MonoBehaviour
{
    public bool _isOn = true;
    public Text stateText;                  // ON / OFF text of the switch
    public GameObject localization;         // the scene's Localization

    // Settings.Start leaves the language switch alone: it starts from the saved language (ON is English)
    void Start()
    {
        if (GetComponent<Settings>().button == "language")
        {
            _isOn = PlayerPrefs.GetInt("language") == 0;
            ShowState();
        }
    }

    public void ButtonClick()
    {
        _isOn = !_isOn;
        GetComponent<Settings>().ButtonClick();
        ShowState();
    }

    void ShowState()
    {
        stateText.text = localization.GetComponent<Localization>().translations[PlayerPrefs.GetInt("language"), _isOn ? 25 : 26];
    }
}
