/*
 * Pans the camera and the main canvas across the x/z plane when a finger drags, as long as no
 * PlayerMenus popup is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Swiper : MonoBehaviour {

    /// <summary>
    /// Holds the touch from the start of the current drag, and is reset to an empty Touch when the
    /// finger lifts.
    /// </summary>
    Touch initTouch = new Touch();
    public Camera cam;
    public float rotSpeed = 0.01f;
    public float dir = -1;
    public GameObject mainCanvas;
    float moveX;
    float moveY;
    float moveZ;
    Vector3 origPosition;
    public GameObject playerMenus;


	void Start () {
        origPosition = cam.transform.position;
	}


    void FixedUpdate()
    {
        if ( playerMenus.GetComponent<PlayerMenus> ( ).popupMenu == false )
        {
            foreach ( Touch touch in Input.touches )
            {
                if ( touch.phase == TouchPhase.Began )
                {
                    initTouch = touch;
                }
                else if ( touch.phase == TouchPhase.Moved )
                {
                    // Offsets are measured from where the drag began, not from the last step, so
                    // each FixedUpdate adds a move that grows with the drag distance. For example,
                    // a finger 100 pixels left of its start gives deltaX 200 and moveX = 200 ×
                    // 0.01 × -1 × 0.3 = -0.6 per step.
                    float deltaX = (initTouch.position.x - touch.position.x) * 2f;
                    float deltaY = (initTouch.position.y - touch.position.y) * 2f;
                    moveX = deltaX * rotSpeed * dir * 0.3f;
                    moveZ = deltaY * rotSpeed * dir * 0.3f;

                    // The move is applied only when the new x stays within -60.4 to 29.17154 and
                    // the new z within -23.4 to 23.70109. Otherwise the whole step is dropped
                    // rather than clamped to the edge.
                    if ( cam.transform.position.x + moveX <= 29.17154 )
                    {
                        if ( cam.transform.position.z + moveZ <= 23.70109 )
                        {
                            if ( cam.transform.position.x + moveX <= 29.17154 )
                            {
                                if ( cam.transform.position.z + moveZ >= -23.4 )
                                {
                                    if ( cam.transform.position.x + moveX >= -60.4 )
                                    {
                                        cam.transform.position = new Vector3( cam.transform.position.x + moveX, cam.transform.position.y, cam.transform.position.z + moveZ );
                                        // Shifting the canvas by the same offset keeps it fixed
                                        // relative to the camera.
                                        mainCanvas.transform.position = new Vector3 ( mainCanvas.transform.position.x + moveX, mainCanvas.transform.position.y, mainCanvas.transform.position.z + moveZ );
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else if ( touch.phase == TouchPhase.Ended )
                {
                    initTouch = new Touch();
                }

            }
        }
    }
}
