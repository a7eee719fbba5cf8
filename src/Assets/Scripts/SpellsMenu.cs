/*
 * Fills each spell's price label and level sprite for its current level, reading the prices from
 * GameData on the main canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellsMenu : MonoBehaviour {

    public GameObject mainCanvas;
    public int spellNumber;
    int spellLevel;
 
    public GameObject[] spellsLevels = new GameObject[10];

    public GameObject[] spellsPrice = new GameObject[10];
    public Sprite[] levels = new Sprite[10];

    void Start () {
        for (int i = 0; i < spellsPrice.Length; ++i)
        {
            // A spell with no stored level shows as level 1. Levels map to zero-based indexes, so
            // level 3 reads price column 2 and sprite levels[2].
            if (PlayerPrefs.HasKey("spell_" + (i + 1) + "_level"))
            {
                spellLevel = PlayerPrefs.GetInt("spell_" + (i + 1) + "_level");
            }
            else
            {
                spellLevel = 1;
            }
            Debug.Log("spellLevel - " + spellLevel);
            // At level 10 nothing is written, so the item keeps its scene values.
            if (spellLevel != 10)
            {
                spellsPrice[i].GetComponent<Text>().text = mainCanvas.GetComponent<GameData>().spellsPrice[i, spellLevel - 1].ToString();
                spellsLevels[i].GetComponent<Image>().sprite = levels[spellLevel - 1];
            }
        }
    }
}
