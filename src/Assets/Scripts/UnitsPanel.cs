/*
 * Keeps one draggable unit of each type in the side panel and records placed units per board
 * column. Start indexes the child Unit objects by type. When a UnitPanel places a unit it calls
 * CreateUnit, which files the current panel object for that type and clones a replacement from
 * unitsBlock. This class also owns the cost table, the slot positions and the board occupancy
 * array that UnitPanel shares.
 */
using UnityEngine;
public class UnitsPanel: MonoBehaviour
{
    public Transform rightPanel;
    public GameObject[] unitsBlock = new GameObject[10];
    private int level;
    /// <summary>
    /// Current panel object per type; only the first ten slots match the ten-entry cost and
    /// position tables.
    /// </summary>
    GameObject[] units = new GameObject[50];

    [HideInInspector]
    public int[] unitsCount = new int[5];
    /// <summary>
    /// Next free slot in each column's list; it only grows, so a column's list holds at most 50
    /// units.
    /// </summary>
    public int[] unitsIndex = new int[5];
    public GameObject[] unitsFirst = new GameObject[50];
    public GameObject[] unitsSecond = new GameObject[50];
    public GameObject[] unitsThird = new GameObject[50];
    public GameObject[] unitsFourth = new GameObject[50];
    public int[] unitsCost = new int[] { 50, 70, 50, 100, 100, 150, 200, 250, 250, 500 };
    public Vector3[] panelGrid = new Vector3[] { new Vector3(2.376f, 8.692f, -1.495f), new Vector3(2.376f, 8.172f, -2.315f), new Vector3(2.376f, 7.652f, -3.135f),
                                        new Vector3(2.52f, 1.95f, 0f), new Vector3(2.52f, 1.05f,0f), new Vector3(2.52f, 0.15f, 0f), new Vector3(2.52f, -0.75f, 0f),
                                        new Vector3(2.52f, -1.65f, 0f), new Vector3(2.52f, -2.55f, 0f), new Vector3(2.52f, -3.45f, 0f)
                                      };
    public bool[,] gridStatus = new bool[5, 4];
    // Start is called before the first frame update
    void Start()
    {
        foreach (Unit unit in GetComponentsInChildren<Unit>())
            units[unit.type] = unit.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Order matters here: units[type] is stored before the new clone overwrites it. Placing type 2
    /// in column 1 with unitsIndex[1] = 3 sets unitsSecond[3] and raises the index to 4.
    /// </summary>
    public void CreateUnit(int type, int column)
    {
        Debug.Log("type - " + type);
        Debug.Log("column - " + column);
        switch (column)
        {
            case 0: unitsFirst[unitsIndex[column]] = units[type]; break;
            case 1: unitsSecond[unitsIndex[column]] = units[type]; break;
            case 2: unitsThird[unitsIndex[column]] = units[type]; break;
            case 3: unitsFourth[unitsIndex[column]] = units[type]; break;
        }
        unitsIndex[column]++;
        units[type] = Instantiate(unitsBlock[type], panelGrid[type], Quaternion.identity, transform);
        units[type].transform.rotation = Quaternion.LookRotation(new Vector3(0f, 0, -90f));
        units[type].GetComponent<Unit>().type = type;
    }

}
