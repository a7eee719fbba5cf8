/*
 * Unlocks a spell for a coin or gem price. SpellOpen reads the balances from PlayerPrefs and calls
 * PlayerMenus on "Player Fields" with the negated price. When the balance covers the price, it
 * also saves the spell's flag and calls OpenSpell on spellBlock. A price of zero skips that
 * currency; when both prices are above zero, both checks run.
 */
using UnityEngine;

public class OpenSpell : MonoBehaviour
{
    public int spellNumber;
	public int openPriceCoins;
	public int openPriceGems;
	public GameObject spellBlock;

	private GameObject playerFields;
	private int coins;
	private int gems;
	
	public void SpellOpen() 
	{
		playerFields = GameObject.Find("Player Fields");
		coins = PlayerPrefs.GetInt("coins");
		gems = PlayerPrefs.GetInt("gems");
		
		if (openPriceCoins > 0) {
			if (openPriceCoins <= coins) {
				playerFields.GetComponent<PlayerMenus>().UpdateCoins(openPriceCoins*-1);
				// The key carries spellNumber, so spell 3 saves "buy_spell_3" = 1.
				PlayerPrefs.SetInt("buy_spell_"+spellNumber, 1);
				spellBlock.GetComponent<SpellsActive>().OpenSpell();
			} else {
				playerFields.GetComponent<PlayerMenus>().UpdateCoins(openPriceCoins*-1);
			}
		}
		if (openPriceGems > 0) {
			if (openPriceGems <= gems) {
				playerFields.GetComponent<PlayerMenus>().UpdateGemsMenu(openPriceGems*-1);
				PlayerPrefs.SetInt("buy_spell_"+spellNumber, 1);
				spellBlock.GetComponent<SpellsActive>().OpenSpell();
			} else {
				playerFields.GetComponent<PlayerMenus>().UpdateGemsMenu(openPriceGems*-1);
			}
		}
	}
}
