/*
 * Shows one of four shop states for a single spell (locked, buyable, owned or maxed) from
 * PlayerPrefs. Start picks the state once from the purchase flag "buy_spell_N", the stored level
 * "spell_N_level" and the player's "currentLevel". OpenSpell and SpellMax then move the state
 * forward when they are called. Level 10 counts as the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellsActive : MonoBehaviour {
    public GameObject disabledItem;                       
    public GameObject buyItem;                       
    public GameObject enabledItem;
    public GameObject maxItem;                  
    public int spellNumber;
    public int level;

    

	void Start () {

        // The purchase flag is checked before level progress. An owned spell with no stored level
        // reads as 0, so it shows as enabled.
        if (PlayerPrefs.HasKey ( "buy_spell_" + spellNumber ) )
            {
                Debug.Log("spell_" + spellNumber + "_level " + PlayerPrefs.GetInt("spell_" + spellNumber + "_level"));
                if (PlayerPrefs.GetInt("spell_" + spellNumber + "_level")==10)
                {
                    Debug.Log("spell " + spellNumber + " max");
                    disabledItem.SetActive(false);
                    buyItem.SetActive(false);
                    enabledItem.SetActive(false);
                    maxItem.SetActive(true); 
                }
                else
                {
                    disabledItem.SetActive(false);
                    buyItem.SetActive(false);
                    enabledItem.SetActive(true);
                }                
                
            }
            else 
            {
                // The item unlocks for purchase only after the player has passed this item's
                // level. For example, with level 3 the buy item shows once currentLevel is 4 or
                // more.
                if (PlayerPrefs.GetInt ( "currentLevel" ) > level) 
                {
                    if (disabledItem.activeSelf == true) 
                    {
                        disabledItem.SetActive ( false );
                        buyItem.SetActive ( true );
                    }
                }
            }
	}
	
    public void OpenSpell ()
    {
        Debug.Log("spellNumber - " + spellNumber);
        // This needs both the purchase flag and the buy item on screen. It then sets the spell to
        // level 1 and leaves the flag as it is.
        if (PlayerPrefs.HasKey("buy_spell_" + spellNumber)&&buyItem.activeSelf==true)
            {
                Debug.Log("buy spell");
                PlayerPrefs.SetInt("spell_" + spellNumber + "_level", 1);
                buyItem.SetActive(false);
                enabledItem.SetActive(true);
            }
    }

    public void SpellMax ()
    {
        Debug.Log("spellNumber - " + spellNumber);
        Debug.Log("spell max");
        enabledItem.SetActive(false);
        maxItem.SetActive(true);
    }
}
