/*
 * Holds per-arrow motion settings that Helper copies for start-guide arrows; topValue and
 * bottomValue are y offsets.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelperArrow : MonoBehaviour {

	public float moveX1;
	public float moveY1;
	public float moveZ1;
	public float moveX2;
	public float moveY2;
	public float moveZ2;
	public bool stepUp;
	public bool pointerSet;

	public float topValue;
	public float bottomValue;
}
