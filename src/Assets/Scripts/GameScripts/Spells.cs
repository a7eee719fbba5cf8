using UnityEngine;
using UnityEngine.UI;

public class Spells : MonoBehaviour
{
    public int spellPrice;                                  // цена заклинания
    public int spellMenuNumber;                             // уровень заклинания из меню
    public GameObject spellPriceField;                      // рендер цены заклинания
    public GameObject popupText;                            // рендер поп-ап текста
    public GameObject levelIcon;                            // иконка уровня заклинания
    public GameObject spellImage;                           // иконка заклинания
    public GameObject mainCanvas;
    private int coins;                                      // монеты игрока
    private int fieldPrice;                                 // для отображения цены товара на ячейках в игре
    private int spellNumber;                                // заклинание в игре   
    private bool popupMenu;                                 // отображается ли на данный момент окно

    private GameObject playerFields, gameRules;
    private GameObject damagesField;                        // поле урона
    private GameObject popupTextObj;                        // поп-ап текст, который приходит из другого скрипта

    private void Start()
    {
        mainCanvas = GameObject.Find("Main Canvas");
        gameRules = GameObject.Find("Game Rules");
        playerFields = GameObject.Find("Player Fields");
        damagesField = GameObject.Find("Damages");

        // Stored spell numbers and levels are 1-based and used to index arrays minus one, so
        // "spell_N" and its "_level" key must hold at least 1 before Start runs.
        spellNumber = PlayerPrefs.GetInt("spell_" + spellMenuNumber);

        // Отображение иконки заклинания, цены и уровня заклинания на ячейке
        spellPrice = gameRules.GetComponent<GameRules>().spellsLevelsPrice[spellNumber - 1, PlayerPrefs.GetInt("spell_" + spellNumber + "_level") - 1];
        // This keeps the price shown on the cell, which the purchase popup also uses.
        fieldPrice = spellPrice;
        spellPriceField.GetComponent<Text>().text = fieldPrice.ToString();
        spellImage.GetComponent<SpriteRenderer>().sprite = gameRules.GetComponent<GameRules>().spellsIcons[spellNumber - 1];
        levelIcon.GetComponent<SpriteRenderer>().sprite = gameRules.GetComponent<GameRules>().levelsIcons[PlayerPrefs.GetInt("spell_" + spellNumber + "_level") - 1];
    }

    /// <summary>
    /// Поведение при нажатии на кнопку
    /// </summary>
    private void OnMouseDown()
    {
        // Clicks are ignored while GameRules reports that a popup menu is open.
        popupMenu = gameRules.GetComponent<GameRules>().popupMenu;

        if (popupMenu == false)
        {
            coins = PlayerPrefs.GetInt("coins");

            // Buying is allowed when coins exactly equal the price. For example, 50 coins at price
            // 50 leaves 0.
            if (coins - spellPrice >= 0)
            {
                // The balance is read from PlayerPrefs, but the deduction goes through Player as a
                // negative amount.
                playerFields.GetComponent<Player>().UpdateCoins(spellPrice * -1, true); // Снижение количества игровой валюты

                // Звуковой эффект при нажатии
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    GetComponent<AudioSource>().Play();
                }

                PopupMessages();
                // The active spell and Player flag are set before ActiveSpellTimer is started.
                gameRules.GetComponent<GameRules>().activeSpell = spellNumber;
                playerFields.GetComponent<Player>().spellActive = true;
                gameRules.GetComponent<GameRules>().ActiveSpellTimer();
            }
            else
            {
                playerFields.GetComponent<Player>().NoCoins();
            }
        }
    }

    //<summary>
    // Сообщение игроку о покупке заклинания
    //</summary>
    private void PopupMessages()
    {
        // The popup is parented under Damages and spawned slightly offset from this cell, in world
        // units.
        popupTextObj = Instantiate(popupText,
            new Vector3(transform.position.x - 0.267f, transform.position.y + 0.0433f, transform.position.z + 0.0186f),
            Quaternion.identity, damagesField.transform);

        popupTextObj.GetComponent<TextPopup>().target = new Vector3(transform.position.x, transform.position.y + 0.331f, transform.position.z + 0.468f);     // target position in Game
        // This replaces the identity rotation given at Instantiate, tilting the text 56.29 degrees
        // around X.
        popupTextObj.transform.rotation = 
            Quaternion.AngleAxis(56.29f, Vector3.right); // rotation - 56.29
        popupTextObj.GetComponent<Text>().text = "- " + fieldPrice.ToString();
    }
}
