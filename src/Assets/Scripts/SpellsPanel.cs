/*
 * Shows the in-game button for each of the three equipped spell slots.
 */
using UnityEngine;

public class SpellsPanel : MonoBehaviour {

    public GameObject gameRules;
    int gridCount;
    Vector3[] panelGrid = {    new Vector3 ( 2.364f,  5.622434f, -5.946f ),
                               new Vector3 ( 2.364f,  5.126266f, -6.7183970f ),
                               new Vector3 ( 2.364f,  4.626832f, -7.480528f )
                        
                         };
    int spell;

    public GameObject[] spells = new GameObject[3];

    GameObject[] spellsButtons = new GameObject[3];

    void Start () {

        for (int i = 0; i < 3; ++i)
        {
            // A slot is shown only when its key exists and holds a spell number above 0. Slot i
            // uses the key "spell_" + (i + 1).
            if (PlayerPrefs.HasKey("spell_" + ( i + 1 ) ) && PlayerPrefs.GetInt("spell_" + ( i + 1 ) ) > 0)
            {
                spells[i].SetActive(true);
                // spellsButtons holds only the activated entries, and the others stay null.
                spellsButtons[i] = spells[i];
            }
        }
    }
}
