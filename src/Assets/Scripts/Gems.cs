/*
 * A collectible gem that fades away a few seconds after it appears unless the player clicks it.
 * Start finds the player, damage and rules objects by name and sets the fade deadline. Update
 * pushes that deadline back while GameRules.popupMenu is set, then fades and destroys the gem once
 * the deadline passes. OnMouseDown credits one gem through Player.UpdateGems, spawns a floating +
 * 1 text and sets status. After that, Update moves the gem to a fixed point and, on arrival, sets
 * GameRules.gemsScale to pulse the gems icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gems : MonoBehaviour
{
    public GameObject playerFields;
    public GameObject damagesField;
    public GameObject gemsText;
    private bool status = false;
    /// <summary>
    /// Fixed world point the collected gem flies to; speed is in units per second for MoveTowards.
    /// </summary>
    private Vector3 target = new Vector3(0.223f, 8.957f, -0.529f);
    private float speed = 7f;
    private bool clickStatus;
    private int gemsValue = 1;
    /// <summary>
    /// Seconds before an unclicked gem starts to fade.
    /// </summary>
    private float gemHide = 3f;
    private float gemTimer;

    private GameObject gemsTextObj;
    private GameObject gameRules;

    private bool popupMenu;

    // Start is called before the first frame update
    private void Start()
    {
        playerFields = GameObject.Find("Player Fields");
        damagesField = GameObject.Find("Damages");
        gameRules = GameObject.Find("Game Rules");
        gemTimer = Time.time + gemHide;
        // The gem is tilted about the x axis, and the popup text in OnMouseDown gets the opposite
        // angle.
        transform.rotation = Quaternion.AngleAxis(-56.29f, Vector3.right);
    }

    // Update is called once per frame
    private void Update()
    {
        if (gameRules.GetComponent<GameRules>().popupMenu)
        {
            // Adding deltaTime each frame keeps the deadline the same distance ahead, so the fade
            // countdown stops while the popup menu is up.
            gemTimer += Time.deltaTime;
        }
        if ((Time.time > gemTimer) && (clickStatus == false))
        {
            // Alpha drops by 0.1 per frame from 1, so the gem is destroyed about eleven frames
            // after the deadline, once alpha goes below 0.
            GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, GetComponent<Renderer>().material.color.a - 0.1f);
            // A click during the fade restores full alpha and sets clickStatus, which stops any
            // further fading.
            if (status)
            {
                GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1f);
                clickStatus = true;
            }
            if (GetComponent<Renderer>().material.color.a < 0f)
            {
                Destroy(gameObject);
            }
        }

        if (status)
        {
            if (GetComponent<Renderer>().material.color.a < 1f)
            {
                GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1f);
            }
            clickStatus = true;
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
            // MoveTowards returns the target itself once it is within one step, so this exact
            // comparison does become true.
            if (transform.position == target)
            {
                gameRules.GetComponent<GameRules>().gemsScale = true;
                Destroy(gameObject);
            }
        }
    }

    // Get MouseDown
    private void OnMouseDown()
    {
        popupMenu = gameRules.GetComponent<GameRules>().popupMenu;

        // Clicks are ignored while a popup menu is up, and status stops a second click from
        // crediting the same gem twice.
        if (!popupMenu)
        {
            if (!status)
            {
                playerFields.GetComponent<Player>().environmentClick = true;
                gemsTextObj = Instantiate(gemsText, new Vector3(transform.position.x, transform.position.y + 0.289f, transform.position.z + 0.0625f), Quaternion.identity, damagesField.transform);
                gemsTextObj.GetComponent<TextPopup>().target = new Vector3(transform.position.x, transform.position.y + 0.331f, transform.position.z + 0.468f);
                gemsTextObj.transform.rotation = Quaternion.AngleAxis(56.29f, Vector3.right);
                gemsTextObj.GetComponent<Text>().text = "+ " + gemsValue.ToString();

                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    GetComponent<AudioSource>().Play();
                }
                playerFields.GetComponent<Player>().UpdateGems(gemsValue, false);
                status = true;
            }
        }
    }
}
