/*
 * Upgrade buttons for ten unit types, picked by the GameObject's name. A click reads the saved
 * "unitN" level and, below 10, saves it one higher. It then writes a cost from the GameValues
 * table into this object's Text and swaps the unit image sprite through UnitType.GetUnitType.
 * Start makes sure unit 1 is saved at level 1 or more and loads the cost table.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsUpgrade : MonoBehaviour {

    public GameObject unitImage;

    int
        unitLevel;
    /// <summary>
    /// Indexed [unit number - 1, level]; one row per unit.
    /// </summary>
    int[,]
        unitsUpgradeCost;

    void Start() {
        // A missing key reads as 0, so unit 1 is raised to at least level 1.
        PlayerPrefs.SetInt("unit1", Mathf.Max(1, PlayerPrefs.GetInt("unit1")));

        // Requires a GameValues component on this same object.
        unitsUpgradeCost = GetComponent<GameValues>().unitsUpgradeCost;
    }

    void OnMouseDown() {
        Debug.Log("gameObject name - " + gameObject.name);

        // A name that matches no case does nothing.
        switch (gameObject.name) {
            // Unit 1
            case "Upgrade Unit1":
                // Example: unit 1 at level 4 is saved as 5, and the pre-decrement drops the local
                // back to 4. The text then shows unitsUpgradeCost[0, 4] and the sprite is
                // GetUnitType(1, 4).
                unitLevel = PlayerPrefs.GetInt("unit1");
                if (unitLevel < 10) {
                    // Saving before any check on coins means the level rises every time a click
                    // lands below 10.
                    PlayerPrefs.SetInt("unit1", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[0, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(1, unitLevel);
                }
                break;
            // Unit 2
            case "Upgrade Unit2":
                // Same steps as unit 1, using cost row 1.
                unitLevel = PlayerPrefs.GetInt("unit2");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit2", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[1, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(2, unitLevel);
                }
                break;
            // Unit 3
            case "Upgrade Unit3":
                // Same steps, cost row 2.
                unitLevel = PlayerPrefs.GetInt("unit3");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit3", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[2, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(3, unitLevel);
                }
                break;
            // Unit 4
            case "Upgrade Unit4":
                // Same steps, cost row 3.
                unitLevel = PlayerPrefs.GetInt("unit4");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit4", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[3, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(4, unitLevel);
                }
                break;
            // Unit 5
            case "Upgrade Unit5":
                // Same steps, cost row 4.
                unitLevel = PlayerPrefs.GetInt("unit5");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit5", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[4, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(5, unitLevel);
                }
                break;
            // Unit 6
            case "Upgrade Unit6":
                // Same steps, cost row 5.
                unitLevel = PlayerPrefs.GetInt("unit6");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit6", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[5, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(6, unitLevel);
                }
                break;
            // Unit 7
            case "Upgrade Unit7":
                // Same steps, cost row 6.
                unitLevel = PlayerPrefs.GetInt("unit7");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit7", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[6, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(7, unitLevel);
                }
                break;
            // Unit 8
            case "Upgrade Unit8":
                // Same steps, cost row 7.
                unitLevel = PlayerPrefs.GetInt("unit8");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit8", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[7, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(8, unitLevel);
                }
                break;
            // Unit 9
            case "Upgrade Unit9":
                // Same steps, cost row 8.
                unitLevel = PlayerPrefs.GetInt("unit9");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit9", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[8, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(9, unitLevel);
                }
                break;
            // Unit 10
            case "Upgrade Unit10":
                // Same steps, cost row 9; at a saved level of 10 or more the click changes
                // nothing.
                unitLevel = PlayerPrefs.GetInt("unit10");
                if (unitLevel < 10) {
                    PlayerPrefs.SetInt("unit10", ++unitLevel);
                    GetComponent<Text>().text = unitsUpgradeCost[9, --unitLevel].ToString();
                    unitImage.GetComponent<SpriteRenderer>().sprite = unitImage.GetComponent<UnitType>().GetUnitType(10, unitLevel);
                }
                break;
        }
    }
}
