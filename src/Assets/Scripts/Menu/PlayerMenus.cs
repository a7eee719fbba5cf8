/*
 * Keeps the menu's coin, gem and experience texts in step with PlayerPrefs, seeds a new player's
 * level keys, and shows localized error messages through one shared popup. Spending goes through
 * UpdateCoins or UpdateGemsMenu, which refuse any change that would take a total below zero.
 * Helpers open and close here, with popupMenu marking one as up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMenus : MonoBehaviour {

    public Text
        coinsText,
        gemsText,
        experienceText;
    public GameObject
        levelField,
        helper,
        localization,
        noCoins;                                        // message (PopupMessages + Text) for all three errors
    public bool popupMenu;

    void Start() {
        // A new player's defaults
        if (!PlayerPrefs.HasKey("level")) {
            PlayerPrefs.SetInt("level", 1);
        }
        if (!PlayerPrefs.HasKey("currentLevel")) {
            PlayerPrefs.SetInt("currentLevel", 1);
        }

        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        gemsText.text = PlayerPrefs.GetInt("gems").ToString();
        experienceText.text = PlayerPrefs.GetInt("experience").ToString();
        levelField.GetComponent<Text>().text = PlayerPrefs.GetInt("level").ToString();

        localization.GetComponent<Localization>().ChangeLanguage();
    }

    public void StartHelper(string type, GameObject obj) {
        popupMenu = true;
        helper.SetActive(true);
        helper.GetComponent<Helper>().HelperExec(type, obj);
    }

    public void EndHelper(string type) {
        helper.SetActive(false);
        popupMenu = false;
        PlayerPrefs.SetInt("helper", 1);
    }

    public void UpdateCoins(int value) {
        // The sum is checked before anything is saved, so a price above the balance saves nothing:
        // with 30 coins, a value of -50 gives -20 and only the message shows.
        if (PlayerPrefs.GetInt("coins") + value < 0) {
            Message(40);                                // NO COINS
        }
        else {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + value);
            coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        }
    }

    public void UpdateGemsMenu(int value) {
        if (PlayerPrefs.GetInt("gems") + value < 0) {
            Message(41);                                // NO GEMS
        }
        else {
            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + value);
            gemsText.text = PlayerPrefs.GetInt("gems").ToString();
        }
    }

    public void SpellsError() {
        Message(42);                                    // THREE SPELLS ARE ALREADY SELECTED
    }

    void Message(int translation) {
        // The row is the saved language and the column is the message index, so one table serves
        // every language.
        noCoins.GetComponent<Text>().text = localization.GetComponent<Localization>().translations[PlayerPrefs.GetInt("language"), translation];
        noCoins.GetComponent<PopupMessages>().Activate();
    }
}
