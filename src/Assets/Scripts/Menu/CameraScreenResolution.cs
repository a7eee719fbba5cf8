/*
 * Sets the main camera's orthographic size on Start from sceneName ("game" or "main menu") and the
 * screen's width-to-height ratio. Any other scene name leaves the size unchanged.
 */
using UnityEngine;

public class CameraScreenResolution: MonoBehaviour {
    public string sceneName;

    void Start() {
        float aspectWidth = 1080f;
        float aspectHeight = 1920f;
        int divider = 30;

        // Reference ratio from fixed 1080 by 1920 values, so it is 0.5625 on every device.
        float aspectRatio = aspectWidth/aspectHeight;
        // Cast before dividing; integer division of the pixel sizes would give 0.
        float screenRatio = (float)Screen.width/Screen.height;

        if (sceneName == "game") {
            if (aspectRatio == 9f/16f) {
                Camera.main.orthographicSize = 5.154493f;
            }

            else if (Mathf.Round(screenRatio * 100) == 48f) {
                Camera.main.orthographicSize = 5.154493f;
            }
            else if (screenRatio >= aspectRatio) {
                Camera.main.orthographicSize = screenRatio * 29.13f;
            }
            else {
                Camera.main.orthographicSize = screenRatio * 29.13f;
            }
        }

        else if (sceneName == "main menu") {
            if (aspectRatio == 9f/16f) {
                Camera.main.orthographicSize = 11.64f;
            }
            else if (Mathf.Round(screenRatio * 100) == 48f) {
                Camera.main.orthographicSize = 13.8f;
            }
            else if (screenRatio >= aspectRatio) {
                Camera.main.orthographicSize = screenRatio * 29.13f;
            }
            else {
                Camera.main.orthographicSize = screenRatio * 29.13f;
            }
        }
    }
}
