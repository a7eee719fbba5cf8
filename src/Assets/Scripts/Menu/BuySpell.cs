/*
 * Buys one level of a spell, numbered spellNumber and stored as "spell_N_level" up to level 10.
 * SpellBuy reads the price from the GameData price table, charges it through
 * PlayerMenus.UpdateCoins and saves the new level. It then shows the next price and level sprite,
 * or calls SpellsActive.SpellMax once level 10 is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuySpell : MonoBehaviour {

    public int spellNumber;
    public GameObject
        spellItem,
        mainCanvas,
        playerPrefs,
        spellsShop,
        spellPriceObj,
        spellLevelObj,
        spellToggleObj;
    GameObject playerFields;
    int 
        spellLevel,
        spellPrice,
        coins;

    public void SpellBuy() {
        // Both objects are looked up by name on every call, so these scene object names must
        // exist.
        mainCanvas = GameObject.Find("Main Canvas");
        playerFields = GameObject.Find("Player Fields");
        spellLevel = PlayerPrefs.GetInt("spell_" + spellNumber + "_level");
        // A spell never bought reads as 0 and is priced as level 1.
        if (spellLevel == 0) {
            spellLevel = 1;
        }

        if (spellLevel != 10) {
            coins = PlayerPrefs.GetInt("coins");
            Debug.Log("spellNumber = " + spellNumber);
            Debug.Log("spellLevel = " + spellLevel);
            Debug.Log("coins = " + coins);
            // Example: spell 2 at level 3 uses spellsPrice[1, 2].
            spellPrice = mainCanvas.GetComponent<GameData>().spellsPrice[spellNumber-1, spellLevel-1];
            Debug.Log("spellPrice = " + spellPrice);

            if (spellPrice <= coins) {
                playerFields.GetComponent<PlayerMenus>().UpdateCoins(spellPrice * -1);
                // Level is saved before the display update, and the display then indexes with the
                // new level.
                PlayerPrefs.SetInt("spell_" + spellNumber + "_level", ++spellLevel);

                if (spellLevel != 10) {
                    spellPriceObj.GetComponent<Text>().text = mainCanvas.GetComponent<GameData>().spellsPrice[spellNumber-1, spellLevel-1].ToString();
                    spellLevelObj.GetComponent<Image>().sprite = spellsShop.GetComponent<SpellsMenu>().levels[spellLevel-1];
                }
                else {
                    spellItem.GetComponent<SpellsActive>().SpellMax();
                }
            }
            else {
                playerFields.GetComponent<PlayerMenus>().UpdateCoins(spellPrice * -1);
            }
            Debug.Log("spellLevel = " + spellLevel);
        }
        else {
            Debug.Log("max spell level");
        }
    }
}
