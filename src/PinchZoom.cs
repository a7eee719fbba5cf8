/*
 * Moves the camera from touch input while the PlayerMenus popup flag is off: exactly two touches
 * zoom, and any other count pans. A pinch changes the orthographic size, or for a perspective
 * camera the field of view, by the change in distance between the fingers. A pan shifts the camera
 * and mainCanvas by the same amount on x and z within fixed bounds, measured from the touch saved
 * at its Began phase.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour {

    public float rotSpeed = 0.1f;
    public float dir = -1;
    public float perspectiveZoomSpeed = 0.0000000005f;
    public float orthoZoomSpeed = 0.0000000005f;
    public GameObject mainCanvas;
    public GameObject playerMenus;
	float moveX;
	float moveY;
	float moveZ;
	Vector3 origPosition;

    private Touch initTouch = new Touch();
    public Camera mainCamera;

    void Start()
    {
        origPosition = mainCamera.transform.position;
    }

    void Update()
    {
        if (!playerMenus.GetComponent<PlayerMenus>().popupMenu)
        {
          if (Input.touchCount == 2)
          {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move together; 300 px apart last frame and 250 now gives
            // 50, which enlarges the size or field of view.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            if (mainCamera.orthographic)
            {
              mainCamera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

              // The 0.1 floor keeps the orthographic size positive however far the fingers spread.
              mainCamera.orthographicSize = Mathf.Max(mainCamera.orthographicSize, 0.1f);
             }
            else
            {
                mainCamera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed * 0.3f;

                // The field of view stays between 36.9 and 79.9 degrees.
                mainCamera.fieldOfView = Mathf.Clamp(mainCamera.fieldOfView, 36.9f, 79.9f);
            }
          }
          else
          {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    initTouch = touch;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
					// The offset is measured from where the touch began, not from the last frame.
					// While a finger sits 200 px right of its start, each move adds 0.2 to x,
					// since (0 - 200) * -0.001 = 0.2.
					moveX = (initTouch.position.x - touch.position.x)*-0.001f;
					moveZ = (initTouch.position.y - touch.position.y)*-0.001f;
					
					Debug.Log("moveX - "+moveX);
					Debug.Log("moveZ - "+moveZ);

					// The move applies only if the new x stays within -60.4 to 29.17154 and the
					// new z within -23.4 to 23.70109. Otherwise both axes are dropped for that
					// frame, and the canvas moves only together with the camera.
					if (mainCamera.transform.position.x+moveX <= 29.17154) {
						if (mainCamera.transform.position.z+moveZ <= 23.70109) {
							if (mainCamera.transform.position.x+moveX <= 29.17154){
								if (mainCamera.transform.position.z+moveZ >= -23.4){
									if (mainCamera.transform.position.x+moveX >= -60.4){
										mainCamera.transform.position = new Vector3 (mainCamera.transform.position.x+moveX, mainCamera.transform.position.y, mainCamera.transform.position.z+moveZ);
										mainCanvas.transform.position = new Vector3 (mainCanvas.transform.position.x+moveX, mainCanvas.transform.position.y, mainCanvas.transform.position.z+moveZ);
									}
								}
							}
						}
					}
				
			   }
			   else if (touch.phase == TouchPhase.Ended)
			   {
			       // Resetting to a default Touch puts the saved start at position zero until the
			       // next Began.
			       initTouch = new Touch();
			   }
			}
		  }
	    }
    }
}
