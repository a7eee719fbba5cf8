/*
 * A collectible coin sprite. It fades out and destroys itself once its display time runs out, and
 * that deadline is pushed back by any time spent with the popup menu open. A click credits the
 * coin to the player, spawns a "+ value" text popup and plays a sound if enabled. The click also
 * sets status, so Update restores full opacity and flies the coin to a fixed point. On arrival the
 * coin raises GameRules.coinsScale and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    /// <summary>
    /// Amount credited through Player.UpdateCoins and shown in the popup text.
    /// </summary>
    public int coinsValue;
    public GameObject
        playerFields,
        damagesField,
        coinsText;

    /// <summary>
    /// status turns true on the first accepted click. clickStatus then stops the fade-out branch
    /// from running again.
    /// </summary>
    bool
        status,
        clickStatus;

    float
        coinTimer;

    GameObject
        coinsTextObj,
        gameRules;

    /// <summary>
    /// pauseTimer sums the seconds spent with the popup menu open. currentTime is the last frame
    /// time used to measure that sum.
    /// </summary>
    float
        currentTime,
        pauseTimer;
        
    bool popupMenu;

    /// <summary>
    /// World point the clicked coin flies to, at speed units per second. coinHide is how many
    /// seconds pass before fading starts.
    /// </summary>
    Vector3 target = new Vector3(-2.227f, 8.957f, -.529f);
    float
        speed = 7f,
        coinHide = 3f;

    void Start() {
        playerFields = GameObject.Find("Player Fields");
        damagesField = GameObject.Find("Damages");
        gameRules = GameObject.Find("Game Rules");
        
        // Fade deadline, for example spawn at 10s gives 13s; Update adds pauseTimer to this.
        coinTimer = Time.time + coinHide;
    }

    void Update() {
        if (!gameRules.GetComponent<GameRules>().popupMenu) {
            // With 2 seconds of pause so far, a coin spawned at 10s starts fading at 15s instead
            // of 13s.
            if (Time.time > coinTimer + pauseTimer && !clickStatus) {
                // Opacity falls by 0.1 every frame, not by elapsed time, so a fully opaque coin
                // drops below zero after about eleven frames.
                GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, GetComponent<SpriteRenderer>().color.a - 0.1f);

                if (status) {
                    GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1f);
                    clickStatus = true;
                }

                if (GetComponent<SpriteRenderer>().color.a < 0) {
                    Destroy(gameObject);
                }
            }

            // Recorded each unpaused frame, so the first paused frame measures pause time from
            // here.
            currentTime = Time.time;
        }

        else if (gameRules.GetComponent<Levels>().win == true || gameRules.GetComponent<Levels>().lose == true) {
            Destroy(gameObject);
        }

        else {

            // Zero means no unpaused frame has been recorded yet, so start measuring from now and
            // add nothing this frame.
            if (currentTime == 0) {
                currentTime = Time.time;
            }

            pauseTimer += Time.time - currentTime;
            currentTime = Time.time;
        }
        // Runs whether paused or not, so a clicked coin keeps flying while the menu is open.
        if (status) {
            if (GetComponent<SpriteRenderer>().color.a < 1) {
                GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1);
            }
            clickStatus = true;

            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);

            // MoveTowards lands exactly on target once the remaining distance is within one step,
            // so this equality check is reached.
            if (transform.position == target) {
                gameRules.GetComponent<GameRules>().coinsScale = true;
                Destroy(gameObject);
            }
        }
        
    }

    void OnMouseDown() {
        // Clicks made while the popup menu is open are ignored.
        popupMenu = gameRules.GetComponent<GameRules>().popupMenu;
        if (!popupMenu) {
            if (!status) {
                playerFields.GetComponent<Player>().environmentClick = true;

                // Disabling the collider blocks any further OnMouseDown on this coin.
                GetComponent<BoxCollider>().enabled = false;

                // Popup is parented under the Damages object, just above and in front of the coin,
                // and drifts toward the target set on its TextPopup.
                coinsTextObj = Instantiate (coinsText, new Vector3(transform.position.x, transform.position.y + .289f, transform.position.z + .0625f), Quaternion.identity, damagesField.transform);
                
                coinsTextObj.GetComponent<TextPopup>().target = new Vector3(transform.position.x, transform.position.y + .331f, transform.position.z + .468f);
                coinsTextObj.transform.rotation = Quaternion.AngleAxis(56.29f, Vector3.right);
                coinsTextObj.GetComponent<Text>().text = "+ " + coinsValue;
                
                if (PlayerPrefs.GetInt("sound") == 1) {
                    GetComponent<AudioSource>().Play();
                }

                playerFields.GetComponent<Player>().UpdateCoins(coinsValue, false);

                status = true;
            }
        }
    }
}
