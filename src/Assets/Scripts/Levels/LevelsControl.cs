/*
 * Sets up and animates the level-select map. Start reads the chosen level and the player's
 * progress from PlayerPrefs. It hides cloud groups for map areas the progress has passed, then
 * places a pointer, a highlight object and the camera at one level and stores that level's number
 * under "pointerLevel". Update reads "pointerLevel" back on each step and bobs the pointer above
 * that level's object. The levels array and the cameraPosition table share one index, the level
 * number minus one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsControl : MonoBehaviour
{
    /// <summary>
    /// Start sets this marker's full position; Update changes only its Y.
    /// </summary>
    public GameObject pointer;
    /// <summary>
    /// Start reads entries 0 to 6 only; each entry is hidden once currentLevel passes its own
    /// threshold.
    /// </summary>
    public GameObject[] cloudsGroup = new GameObject[7];
    /// <summary>
    /// Entry i belongs to level i + 1. Its position anchors the pointer and the allotment, and its
    /// Y rotation sets the allotment's heading.
    /// </summary>
    public GameObject[] levels = new GameObject[91];
    /// <summary>
    /// Start moves and turns this object to match the selected level; Update never touches it.
    /// </summary>
    public GameObject allotment;
    /// <summary>
    /// Start sets only this camera's position, from cameraPosition, and leaves its rotation as
    /// placed in the scene.
    /// </summary>
    public Camera cam;
    public GameObject mainCanvas;

    /// <summary>
    /// Time.time value after which the next pointer step may run.
    /// </summary>
    private float nextPointerStep;
    /// <summary>
    /// Update runs at most one step per frame, so below 100 fps every frame steps and the bob speed
    /// follows the frame rate. For example, at 60 fps, 60 steps of 0.01 move 0.6 units per second.
    /// </summary>
    private float pointerStepRate = 0.01f;
    private int level;
    private int currentLevel;
    private int pointerLevel;
    /// <summary>
    /// Starts true, so a pointer placed at the level's own height first rises into its band.
    /// </summary>
    private bool pointerUp = true;
    private Vector3 levelPosition;
    /// <summary>
    /// Row i holds the X, Y, Z camera position for level i + 1. Every row uses Y 8.968, so the
    /// camera keeps one height and only pans across the map.
    /// </summary>
    private float[ , ] cameraPosition = {
                    {-.698f, 8.968f, 15.63f},//1
                    {3.817009f, 8.968f, 15.26999f},//2
                    {7.208854f, 8.968f, 18.73604f},//3
                    {1.448674f, 8.968f, 20.75333f},//4
                    {-2.682053f, 8.968f, 21.81327f},//5
                    {-6.869051f, 8.968f, 23.69462f},//6
                    {-10.99005f, 8.968f, 23.16683f},//7
                    {-15.46442f, 8.968f, 21.49083f},//8
                    {-11.16022f, 8.968f, 17.6444f},//9
                    {-6.145956f, 8.968f, 15.21387f},//10
                    {-6.827979f, 8.968f, 10.10282f},//11
                    {-10.23534f, 8.968f, 7.358429f},//12
                    {-14.37771f, 8.968f, 6.555612f},//13
                    {-18.91456f, 8.968f, 7.388873f},//14
                    {-23.76948f, 8.968f, 10.52213f},//15
                    {-19.68252f, 8.968f, 13.40342f},//16
                    {-15.21823f, 8.968f, 17.13812f},//17
                    {-19.51141f, 8.968f, 20.18485f},//18
                    {-24.70068f, 8.968f, 20.54712f},//19
                    {-28.24499f, 8.968f, 14.30353f},//20
                    {-30.0961f, 8.968f, 19.26474f},//21
                    {-36.47718f, 8.968f, 21.37458f},//22
                    {-36.68139f, 8.968f, 23.63648f},//23
                    {-28.80547f, 8.968f, 23.67747f},//24
                    {-24.19606f, 8.968f, 23.69402f},//25
                    {-32.56087f, 8.968f, 23.69419f},//26
                    {-45.39322f, 8.968f, 21.76535f},//27
                    {-46.92694f, 8.968f, 19.23468f},//28
                    {-41.91121f, 8.968f, 17.6118f},//29
                    {-36.94244f, 8.968f, 15.63855f},//30
                    {-41.56767f, 8.968f, 12.29652f},//31
                    {-45.23201f, 8.968f, 8.412413f},//32
                    {-40.87781f, 8.968f, 5.582597f},//33
                    {-32.44459f, 8.968f, .507825f},//34
                    {-27.51182f, 8.968f, -1.628365f},//35
                    {-27.36009f, 8.968f, 2.279291f},//36
                    {-32.14797f, 8.968f, 4.043373f},//37
                    {-28.26213f, 8.968f, 8.61591f},//38
                    {-19.63462f, 8.968f, 2.802901f},//39
                    {-24.07445f, 8.968f, -4.467131f},//40
                    {-28.12172f, 8.968f, -6.365434f},//41
                    {-32.25624f, 8.968f, -9.381538f},//42
                    {-32.25447f, 8.968f, -14.73706f},//43
                    {-27.86852f, 8.968f, -17.22636f},//44
                    {-23.28144f, 8.968f, -15.60233f},//45
                    {-18.77209f, 8.968f, -14.24661f},//46
                    {-19.55977f, 8.968f, -1.993183f},//47
                    {-14.89279f, 8.968f, -5.182777f},//48
                    {-14.70416f, 8.968f, -11.07142f},//49
                    {-19.69098f, 8.968f, -19.12077f},//50
                    {-23.48124f, 8.968f, -21.39705f},//51
                    {-27.02198f, 8.968f, -23.39981f},//52
                    {-30.90556f, 8.968f, -22.51453f},//53
                    {-35.16272f, 8.968f, -19.2471f},//54
                    {-39.6181f, 8.968f, -21.93267f},//55
                    {-44.09088f, 8.968f, -21.66983f},//56
                    {-45f, 8.968f, -14.48f},//57
                    {-40.00605f, 8.968f, -16.30108f},//58
                    {-36.57983f, 8.968f, -7.660976f},//59
                    {-33.19793f, 8.968f, -3.635661f},//60
                    {-36.79607f, 8.968f, -1.944433f},//61
                    {-41.01754f, 8.968f, 1.377028f},//62
                    {-45.13099f, 8.968f, 2.819914f},//63
                    {-44.95872f, 8.968f, -1.663278f},//64
                    {-41.1645f, 8.968f, -3.743992f},//65
                    {-49.30319f, 8.968f, .6230541f},//66
                    {-49.64373f, 8.968f, -4.238113f},//67
                    {-49.58444f, 8.968f, -9.280441f},//68
                    {-54.44343f, 8.968f, -2.339278f},//69
                    {-57.38514f, 8.968f, 1.739136f},//70
                    {-14.76038f, 8.968f, -.1264685f},//71
                    {-10.86959f, 8.968f, 1.895638f},//72
                    {-5.993627f, 8.968f, 4.626423f},//73
                    {-1.485309f, 8.968f, -3.810067f},//74
                    {-5.368022f, 8.968f, -6.605398f},//75
                    {-10.33671f, 8.968f, -8.520508f},//76
                    {2.481204f, 8.968f, -1.983955f},//77
                    {7.845773f, 8.968f, .4075141f},//78
                    {2.328729f, 8.968f, 3.746203f},//79
                    {7.153323f, 8.968f, 5.465014f},//80
                    {-1.773679f, 8.968f, 11.51505f},//81
                    {12.17683f, 8.968f, -4.134014f},//82
                    {19.87955f, 8.968f, -1.442741f},//83
                    {23.37463f, 8.968f, 3.810974f},//84
                    {28.82f, 8.968f, 8.1f},//85
                    {12.85127f, 8.968f, 9.162066f},//86
                    {13.3422f, 8.968f, 15.84329f},//87
                    {19.98875f, 8.968f, 18.86122f},//88
                    {28.80384f, 8.968f, 8.333755f},//89
                    {25.23614f, 8.968f, -1.734506f},//90
                    {21.59554f, 8.968f, -3.702824f}};//91

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key. The indexing below needs the level it uses,
        // currentLevel in the first branch or level in the second, to be from 1 to 91.
        level = PlayerPrefs.GetInt("level");
        currentLevel = PlayerPrefs.GetInt("currentLevel");
        Debug.Log("level - " + level);
        
        // Each check is independent and the thresholds rise, so hiding accumulates. With
        // currentLevel 30, groups 0, 1 and 2 are hidden (30 > 10, 17 and 29), while groups 3 to 6
        // stay visible.
        if (currentLevel > 10) {
            cloudsGroup[0].SetActive(false);
        }
        if (currentLevel > 17) {
            cloudsGroup[1].SetActive(false);
        }
        if (currentLevel > 29) {
            cloudsGroup[2].SetActive(false);
        }
        if (currentLevel > 39) {
            cloudsGroup[3].SetActive(false);
        }
        if (currentLevel > 53) {
            cloudsGroup[4].SetActive(false);
        }
        if (currentLevel > 70) {
            cloudsGroup[5].SetActive(false);
        }
        // This group hides only above 81, so at currentLevel 82 or more all seven groups are off.
        if (currentLevel > 81) {
            cloudsGroup[6].SetActive(false);
        }

        // When progress is exactly one past the chosen level, the map points at the next level
        // instead. For example, chosen level 5 with currentLevel 6 puts the pointer on level 6.
        // Any other case, such as replaying an earlier level, points at the chosen level.
        if (level + 1 == currentLevel) {
            
            level = PlayerPrefs.GetInt("level");
            levelPosition = levels[currentLevel - 1].transform.position;
            // Stored so Update knows which level to bob over. The rotation below reads the same
            // key back, which here gives currentLevel.
            PlayerPrefs.SetInt("pointerLevel", currentLevel);
            pointer.transform.position = levelPosition;
            allotment.transform.position = levelPosition;
            // Only the level object's Y angle is copied, so the allotment's X and Z rotation are
            // always zero.
            allotment.transform.rotation = Quaternion.Euler(0,levels[PlayerPrefs.GetInt("pointerLevel") - 1].transform.eulerAngles.y,0);
            cam.transform.position = new Vector3(cameraPosition[currentLevel - 1, 0], cameraPosition[currentLevel - 1, 1], cameraPosition[currentLevel - 1, 2]);
        } else {
            
            levelPosition = levels[level - 1].transform.position;
            // Same placement as the first branch, but every step uses the chosen level.
            PlayerPrefs.SetInt("pointerLevel", level);
            pointer.transform.position = levelPosition;
            allotment.transform.position = levelPosition;
            allotment.transform.rotation = Quaternion.Euler(0,levels[PlayerPrefs.GetInt("pointerLevel") - 1].transform.eulerAngles.y,0);
            cam.transform.position = new Vector3(cameraPosition[level - 1, 0], cameraPosition[level - 1, 1], cameraPosition[level - 1, 2]);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Each step sets the next time from now, not from the previous target. A long frame
        // therefore causes no catch-up steps.
        if (Time.time > nextPointerStep) {
            nextPointerStep = Time.time + pointerStepRate;

            pointerLevel = PlayerPrefs.GetInt("pointerLevel");

            // The bob limits are taken from the level object's current Y, so the band follows
            // whichever level "pointerLevel" names, while the pointer's X and Z stay where Start
            // put them.
            levelPosition = levels[pointerLevel - 1].transform.position;
                        
            // The band runs from 0.3835 to 0.7765 above the level's Y. Direction flips only at its
            // edges and holds in between, so the pointer travels about 0.393 units, roughly 39
            // steps, each way.
            if (pointer.transform.position.y >= levelPosition.y + 0.7765f) {
                pointerUp = false;
            }
            else if (pointer.transform.position.y <= levelPosition.y + 0.3835f) {
                pointerUp = true;
            }
            

            // Each step moves the pointer 0.01 units along Y, keeping X and Z unchanged.
            if (pointerUp) {
                pointer.transform.position = new Vector3(pointer.transform.position.x, pointer.transform.position.y + 0.01f, pointer.transform.position.z);
            }
            else {
                pointer.transform.position = new Vector3(pointer.transform.position.x, pointer.transform.position.y - 0.01f, pointer.transform.position.z);
            }
        }
    }
}
