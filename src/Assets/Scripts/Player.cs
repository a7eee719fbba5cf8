/*
 * Runs the player's side of a battle. It charges each ordinary tap against a stored click balance
 * and offers the touches helper when clicks run out and coins can buy more. It casts the selected
 * spell on every live enemy and keeps the coin, gem, experience, life and click texts in step with
 * PlayerPrefs. Other scripts change money, experience and lives through its public methods, which
 * also add gains to the battle totals in GameRules.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Text coinsText;
    public Text gemsText;
    public Text experienceText;
    public Text lifesText;
    public Text touchesText;

    public GameObject gameRules;
    public GameObject enemies;
    public GameObject helper;
    public GameObject localization;
    public GameObject noCoins;                          // "NO COINS" message (PopupMessages + Text)

    public bool warClick = true;                        // false while a helper tour is up
    public bool helperClose = true;                     // false while a helper is up
    public bool environmentClick;                       // a coin or gem was tapped this frame
    /// <summary>
    /// Setting it always hides the previous spell object first; true then casts at once, so setting
    /// true twice deals the damage twice.
    /// </summary>
    public bool spellActive                             // set on by Spells for each paid spell, off by SpellsSlider
    {
        get { return spellOn; }
        set
        {
            spellOn = value;
            if (spellObject != null)
            {
                spellObject.SetActive(false);
            }
            if (value)
            {
                StartSpell();
            }
        }
    }

    public int[] playerTouchForce = new int[] { 10, 15, 20, 25, 30, 40, 50, 60, 70, 85, 100 };   // by playerLevel / 10
    public int touchesPrice = 50;                       // coins for a pack of clicks
    public int touchesPack = 100;                       // clicks in a pack

    private bool helperWasUp;                           // a helper was up at the end of the previous frame
    private bool touchesHelper;                         // the touches helper was started
    private bool spellOn;
    private GameObject spellObject;

    void Start()
    {
        // Each battle starts with three lives, overwriting the saved value; Levels later turns
        // what is left into the star count.
        PlayerPrefs.SetInt("lifes", 3);
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        gemsText.text = PlayerPrefs.GetInt("gems").ToString();
        experienceText.text = PlayerPrefs.GetInt("experience").ToString();
        lifesText.text = PlayerPrefs.GetInt("lifes").ToString();
        touchesText.text = PlayerPrefs.GetInt("touches").ToString();
        localization.GetComponent<Localization>().ChangeLanguage();
    }

    void Update()
    {
        // A helper counts as up while a tour or helper is open or GameRules shows a popup.
        bool helperUp = !warClick || !helperClose || gameRules.GetComponent<GameRules>().popupMenu;

        // Clicks: a tap on a coin or gem, on a helper, or the tap that closes a helper is free
        if (Input.GetMouseButtonDown(0))
        {
            // environmentClick marks a tap that landed on a coin or gem; clearing it makes that
            // one tap free.
            if (environmentClick)
            {
                environmentClick = false;
            }
            else if (!helperUp && !helperWasUp && PlayerPrefs.GetInt("touches") > 0)
            {
                // helperWasUp keeps the tap that closed a helper free too, because helperUp is
                // already false in that frame while the previous frame still had the helper up.
                PlayerPrefs.SetInt("touches", PlayerPrefs.GetInt("touches") - 1);
                touchesText.text = PlayerPrefs.GetInt("touches").ToString();
            }
        }

        // The touches helper starts at most once for this Player, and only when clicks are gone,
        // that helper was never finished, nothing else is up, the game has started and a pack is
        // affordable.
        if (PlayerPrefs.GetInt("touches") <= 0 && PlayerPrefs.GetInt("helper_touches") != 1 && !touchesHelper && !helperUp
            && enemies.GetComponent<Enemies>().startGameActivity && PlayerPrefs.GetInt("coins") >= touchesPrice)
        {
            touchesHelper = true;
            gameRules.GetComponent<GameRules>().StartHelper("touches");
        }

        // This is stored after the tap check so that the next frame can tell which tap closed a
        // helper.
        helperWasUp = !warClick || !helperClose || gameRules.GetComponent<GameRules>().popupMenu;
    }

    // The spell appears and damages every enemy on the field once
    void StartSpell()
    {
        GameRules rules = gameRules.GetComponent<GameRules>();
        Enemies enemiesField = enemies.GetComponent<Enemies>();
        int spell = rules.activeSpell;
        // Spell numbers and saved spell levels both start at 1, so each index drops by one: spell
        // 2 at level 3 reads spellsLevelsForce[1, 2].
        int force = rules.spellsLevelsForce[spell - 1, PlayerPrefs.GetInt("spell_" + spell + "_level") - 1];
        spellObject = rules.GetSpell();
        spellObject.SetActive(true);
        enemiesField.damageColorBase = false;
        enemiesField.damageColorType = spell - 1;
        SpellDamage(enemiesField.enemiesFirst, force);
        SpellDamage(enemiesField.enemiesSecond, force);
        SpellDamage(enemiesField.enemiesThird, force);
        SpellDamage(enemiesField.enemiesFourth, force);
    }

    void SpellDamage(GameObject[] column, int force)
    {
        for (int i = 0; i < column.Length; i++)
        {
            if (column[i] != null && column[i].activeSelf)
            {
                column[i].GetComponent<Enemy>().GetDamage(force);
            }
        }
    }

    public void UpdateCoins(int value, bool pulse)
    {
        // Unlike the menu's UpdateCoins, this checks no floor, so callers must test the balance
        // first, as BuyTouches does.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + value);
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        // Only gains are added to the battle's coin total, so spending never lowers the coins
        // shown on the popup.
        if (value > 0)
        {
            gameRules.GetComponent<GameRules>().coinsLevel += value;
        }
        if (pulse)
        {
            gameRules.GetComponent<GameRules>().coinsScale = true;
        }
    }

    public void UpdateGems(int value, bool pulse)
    {
        PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + value);
        gemsText.text = PlayerPrefs.GetInt("gems").ToString();
        if (pulse)
        {
            gameRules.GetComponent<GameRules>().gemsScale = true;
        }
    }

    public void UpdateLifes()
    {
        lifesText.text = PlayerPrefs.GetInt("lifes").ToString();
    }

    public void AddExperience(int experience)
    {
        PlayerPrefs.SetInt("experience", PlayerPrefs.GetInt("experience") + experience);
        gameRules.GetComponent<GameRules>().expLevel += experience;
        experienceText.text = PlayerPrefs.GetInt("experience").ToString();
    }

    public void NoCoins()
    {
        noCoins.GetComponent<Text>().text = localization.GetComponent<Localization>().translations[PlayerPrefs.GetInt("language"), 40];
        noCoins.GetComponent<PopupMessages>().Activate();
    }

    // Button beside the clicks counter
    public void BuyTouches()
    {
        if (PlayerPrefs.GetInt("coins") >= touchesPrice)
        {
            UpdateCoins(-touchesPrice, true);
            PlayerPrefs.SetInt("touches", PlayerPrefs.GetInt("touches") + touchesPack);
            touchesText.text = PlayerPrefs.GetInt("touches").ToString();
            // The touches tour ends only when this purchase answers it: the helper is open, was
            // started here and is not yet finished.
            if (helper.activeSelf && touchesHelper && PlayerPrefs.GetInt("helper_touches") != 1)
            {
                helper.GetComponent<Helper>().EndTouches();
            }
        }
        else
        {
            NoCoins();
        }
    }
}
