/*
 * Lets the player equip up to three owned spells, stored by spell number in the PlayerPrefs slots
 * "spell_1" to "spell_3". Start makes the toggle interactable only for spells at level 1 or above,
 * and switches it on when the spell already sits in a slot. ToggleValueChanged writes the spell
 * into the first free slot when the toggle goes on, and deletes it from its slot when it goes off.
 * When all slots are full it reverts the toggle and reports through PlayerMenus.SpellsError.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellsChoose : MonoBehaviour {

    public int spellNumber;

    /// <summary>
    /// Start finds this by name, and the full-slots branch of ToggleValueChanged relies on it.
    /// </summary>
    GameObject playerFields;

    // Use this for initialization
    void Start () {

        playerFields = GameObject.Find("Player Fields");

        Debug.Log ( "spell_1 = " + PlayerPrefs.GetInt ( "spell_1" ) );
        Debug.Log ( "spell_1 bool = " + PlayerPrefs.HasKey ( "spell_1" ) );
        Debug.Log ( "spell_2 = " + PlayerPrefs.GetInt ( "spell_2" ) );
        Debug.Log ( "spell_2 bool = " + PlayerPrefs.HasKey ( "spell_2" ) );
        Debug.Log ( "spell_3 = " + PlayerPrefs.GetInt ( "spell_3" ) );
        Debug.Log ( "spell_3 bool = " + PlayerPrefs.HasKey ( "spell_3" ) );

        // Below level 1 the toggle keeps whatever interactable state it had in the scene.
        if ( PlayerPrefs.GetInt ( "spell_" + spellNumber + "_level" ) >= 1 )
        {
            GetComponent < Toggle > ( ).interactable = true;
            
            if (PlayerPrefs.HasKey ( "spell_1" )&&PlayerPrefs.GetInt("spell_1") == spellNumber)
            {
                GetComponent<Toggle>().isOn = true;
            }
            else if (PlayerPrefs.HasKey("spell_2") && PlayerPrefs.GetInt("spell_2") == spellNumber)
            {
                GetComponent<Toggle>().isOn = true;
            }
            else if (PlayerPrefs.HasKey("spell_3") && PlayerPrefs.GetInt("spell_3") == spellNumber)
            {
                GetComponent<Toggle>().isOn = true;
            }
        }        
    }

    public void ToggleValueChanged ( Toggle toggle )
    {
        // These three nested checks let a spell be stored only when no slot already holds it. A
        // toggle that turns on again therefore never fills a second slot.
        if ( !PlayerPrefs.HasKey ( "spell_1" ) || PlayerPrefs.GetInt ( "spell_1" ) != spellNumber )
        {
            if ( !PlayerPrefs.HasKey ( "spell_2" ) || PlayerPrefs.GetInt ( "spell_2" ) != spellNumber )
            {
                if ( !PlayerPrefs.HasKey ( "spell_3" ) || PlayerPrefs.GetInt ( "spell_3" ) != spellNumber )
                {
        Debug.Log ( "spellNumber - " + spellNumber );
            if ( toggle.isOn == true )
                {
                    // A slot counts as free when its key is absent or holds 0. For example, with
                    // spell_1 = 4, spell_2 absent and spell_3 = 2, turning on spell 5 stores it in
                    // spell_2.
                    if (!PlayerPrefs.HasKey("spell_1")||PlayerPrefs.GetInt("spell_1")==0)
                    {
                        PlayerPrefs.SetInt("spell_1", spellNumber);
                        Debug.Log("set as first spell = " + spellNumber);
                    }
                    else if(!PlayerPrefs.HasKey("spell_2") || PlayerPrefs.GetInt("spell_2") == 0)
                    {
                        PlayerPrefs.SetInt("spell_2", spellNumber);
                        Debug.Log("set as second spell = " + spellNumber);
                    }
                    else if (!PlayerPrefs.HasKey("spell_3") || PlayerPrefs.GetInt("spell_3") == 0)
                    {
                        PlayerPrefs.SetInt("spell_3", spellNumber);
                        Debug.Log("set as third spell = " + spellNumber);
                    }
                    else
                    {
                        Debug.Log("error, more 3");
                        // Reverting the toggle keeps the UI in step with the three-slot limit.
                        GetComponent<Toggle>().isOn = false;
                        playerFields.GetComponent<PlayerMenus>().SpellsError();
                    }
                }
                }
            }
        }
        // Only the first slot holding this spell is cleared. Deleting the key rather than writing
        // 0 leaves a slot that the on branch above treats as free.
        if (toggle.isOn == false)
        {
            if (PlayerPrefs.HasKey("spell_1") && PlayerPrefs.GetInt("spell_1") == spellNumber)
            {
                PlayerPrefs.DeleteKey("spell_1");
                Debug.Log("delete first spell");
            }
            else if (PlayerPrefs.HasKey("spell_2") && PlayerPrefs.GetInt("spell_2") == spellNumber)
            {
                PlayerPrefs.DeleteKey("spell_2");
                Debug.Log("delete second spell");
            }
            else if (PlayerPrefs.HasKey("spell_3") && PlayerPrefs.GetInt("spell_3") == spellNumber)
            {
                PlayerPrefs.DeleteKey("spell_3");
                Debug.Log("delete third spell");
            }
            else
            {
                Debug.Log("error, no more keys to delete");
            }
        }
    }
}
