/*
 * Turns a click on a level object into a level choice. The clicked object's name picks a number
 * from 1 to 50, which is stored under the PlayerPrefs key "level" before the "game" scene is
 * loaded. LevelsControl.Start reads the same key back. Nothing is kept on the component between
 * clicks, so the object's name alone decides the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity sends OnMouseDown only when the pointer is pressed over a Collider on the same GameObject.
/// Each level object therefore needs a collider as well as this script to react to clicks.
/// </summary>
public class LevelsButtons : MonoBehaviour
{
    private static Dictionary<string, int> bt;
    
    /// <summary>
    /// Unity calls this once per mouse press over this object's collider. The object's name is
    /// matched exactly, case and spacing included, against "Level 1" to "Level 50". Any other name,
    /// such as "Level 51" or "level 3", falls through the switch, and nothing is stored or loaded.
    /// </summary>
    private void OnMouseDown() {
        // Writing the clicked name to the console makes it easy to spot an object whose name
        // matches no case below.
        Debug.Log(gameObject.name);
        // The cases differ only in the number written: the digits after "Level " become the stored
        // value, so "Level 12" stores 12 and "Level 1" stores 1. Matching is whole-string
        // equality, so "Level 1" never catches "Level 10" to "Level 19".
        switch (gameObject.name) {
            case "Level 1":
                // The value is written before LoadScene, so it is already in PlayerPrefs when
                // objects in the loaded scene run Start and read "level". Reversing the two calls
                // could let the new scene read the previous choice.
                PlayerPrefs.SetInt("level", 1);
                // LoadScene called with only a scene name uses single mode, which unloads the
                // current scene, including this object, once the load completes.
                SceneManager.LoadScene("game");
                break;
            // Same pattern as above, with 2 stored for "Level 2".
            case "Level 2":
                PlayerPrefs.SetInt("level", 2);
                SceneManager.LoadScene("game");
                break;
            case "Level 3":
                PlayerPrefs.SetInt("level", 3);
                SceneManager.LoadScene("game");
                break;
            case "Level 4":
                PlayerPrefs.SetInt("level", 4);
                SceneManager.LoadScene("game");
                break;
            case "Level 5":
                PlayerPrefs.SetInt("level", 5);
                SceneManager.LoadScene("game");
                break;
            case "Level 6":
                PlayerPrefs.SetInt("level", 6);
                SceneManager.LoadScene("game");
                break;
            case "Level 7":
                PlayerPrefs.SetInt("level", 7);
                SceneManager.LoadScene("game");
                break;
            case "Level 8":
                PlayerPrefs.SetInt("level", 8);
                SceneManager.LoadScene("game");
                break;
            case "Level 9":
                PlayerPrefs.SetInt("level", 9);
                SceneManager.LoadScene("game");
                break;
            // First two-digit name; from here on the stored number has two digits, as in 10 for
            // "Level 10".
            case "Level 10":
                PlayerPrefs.SetInt("level", 10);
                SceneManager.LoadScene("game");
                break;
            case "Level 11":
                PlayerPrefs.SetInt("level", 11);
                SceneManager.LoadScene("game");
                break;
            case "Level 12":
                PlayerPrefs.SetInt("level", 12);
                SceneManager.LoadScene("game");
                break;
            case "Level 13":
                PlayerPrefs.SetInt("level", 13);
                SceneManager.LoadScene("game");
                break;
            case "Level 14":
                PlayerPrefs.SetInt("level", 14);
                SceneManager.LoadScene("game");
                break;
            case "Level 15":
                PlayerPrefs.SetInt("level", 15);
                SceneManager.LoadScene("game");
                break;
            case "Level 16":
                PlayerPrefs.SetInt("level", 16);
                SceneManager.LoadScene("game");
                break;
            case "Level 17":
                PlayerPrefs.SetInt("level", 17);
                SceneManager.LoadScene("game");
                break;
            case "Level 18":
                PlayerPrefs.SetInt("level", 18);
                SceneManager.LoadScene("game");
                break;
            case "Level 19":
                PlayerPrefs.SetInt("level", 19);
                SceneManager.LoadScene("game");
                break;
            case "Level 20":
                PlayerPrefs.SetInt("level", 20);
                SceneManager.LoadScene("game");
                break;
            case "Level 21":
                PlayerPrefs.SetInt("level", 21);
                SceneManager.LoadScene("game");
                break;
            case "Level 22":
                PlayerPrefs.SetInt("level", 22);
                SceneManager.LoadScene("game");
                break;
            case "Level 23":
                PlayerPrefs.SetInt("level", 23);
                SceneManager.LoadScene("game");
                break;
            case "Level 24":
                PlayerPrefs.SetInt("level", 24);
                SceneManager.LoadScene("game");
                break;
            case "Level 25":
                PlayerPrefs.SetInt("level", 25);
                SceneManager.LoadScene("game");
                break;
            case "Level 26":
                PlayerPrefs.SetInt("level", 26);
                SceneManager.LoadScene("game");
                break;
            case "Level 27":
                PlayerPrefs.SetInt("level", 27);
                SceneManager.LoadScene("game");
                break;
            case "Level 28":
                PlayerPrefs.SetInt("level", 28);
                SceneManager.LoadScene("game");
                break;
            case "Level 29":
                PlayerPrefs.SetInt("level", 29);
                SceneManager.LoadScene("game");
                break;
            case "Level 30":
                PlayerPrefs.SetInt("level", 30);
                SceneManager.LoadScene("game");
                break;
            case "Level 31":
                PlayerPrefs.SetInt("level", 31);
                SceneManager.LoadScene("game");
                break;
            case "Level 32":
                PlayerPrefs.SetInt("level", 32);
                SceneManager.LoadScene("game");
                break;
            case "Level 33":
                PlayerPrefs.SetInt("level", 33);
                SceneManager.LoadScene("game");
                break;
            case "Level 34":
                PlayerPrefs.SetInt("level", 34);
                SceneManager.LoadScene("game");
                break;
            case "Level 35":
                PlayerPrefs.SetInt("level", 35);
                SceneManager.LoadScene("game");
                break;
            case "Level 36":
                PlayerPrefs.SetInt("level", 36);
                SceneManager.LoadScene("game");
                break;
            case "Level 37":
                PlayerPrefs.SetInt("level", 37);
                SceneManager.LoadScene("game");
                break;
            case "Level 38":
                PlayerPrefs.SetInt("level", 38);
                SceneManager.LoadScene("game");
                break;
            case "Level 39":
                PlayerPrefs.SetInt("level", 39);
                SceneManager.LoadScene("game");
                break;
            case "Level 40":
                PlayerPrefs.SetInt("level", 40);
                SceneManager.LoadScene("game");
                break;
            case "Level 41":
                PlayerPrefs.SetInt("level", 41);
                SceneManager.LoadScene("game");
                break;
            case "Level 42":
                PlayerPrefs.SetInt("level", 42);
                SceneManager.LoadScene("game");
                break;
            case "Level 43":
                PlayerPrefs.SetInt("level", 43);
                SceneManager.LoadScene("game");
                break;
            case "Level 44":
                PlayerPrefs.SetInt("level", 44);
                SceneManager.LoadScene("game");
                break;
            case "Level 45":
                PlayerPrefs.SetInt("level", 45);
                SceneManager.LoadScene("game");
                break;
            case "Level 46":
                PlayerPrefs.SetInt("level", 46);
                SceneManager.LoadScene("game");
                break;
            case "Level 47":
                PlayerPrefs.SetInt("level", 47);
                SceneManager.LoadScene("game");
                break;
            case "Level 48":
                PlayerPrefs.SetInt("level", 48);
                SceneManager.LoadScene("game");
                break;
            case "Level 49":
                PlayerPrefs.SetInt("level", 49);
                SceneManager.LoadScene("game");
                break;
            // Last handled name. A name past "Level 50" reaches the end of the switch without
            // effect, and the current scene stays loaded.
            case "Level 50":
                PlayerPrefs.SetInt("level", 50);
                SceneManager.LoadScene("game");
                break;
        }
    }
}
