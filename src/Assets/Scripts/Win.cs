/*
 * Holds references to coin and experience fields plus two private counters; it defines no methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Win : MonoBehaviour {
    public GameObject coinsField;
    public GameObject experienceField; 
    private int coins;
    private int experience;
}
