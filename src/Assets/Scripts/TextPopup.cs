/*
 * Floats a text label toward a target point at 0.3 units per second, fades it, and destroys it on
 * arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPopup : MonoBehaviour {

    public Vector3 target;

    private float difference;
    private float speed = 0.3f;

    void Start () {
        difference = target.y - transform.position.y;
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
        // Fading starts once less than half of the starting vertical gap remains. Alpha then drops
        // by 0.1 each frame, so full opacity is gone in about ten frames.
        if ((target.y - transform.position.y) / difference < 0.5f)
            GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g,
                GetComponent<Text>().color.b, GetComponent<Text>().color.a - 0.1f);

        if (transform.position.y + 0.001f >= target.y && transform.position.z + 0.001f >= target.z)
            Destroy(gameObject);
    }
}
