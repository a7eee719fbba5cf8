/*
 * Lets the player drag a unit out of the side panel and drop it onto a 4 by 4 board, paying coins
 * when it lands. OnMouseDown records the drag depth and the cursor offset. OnMouseDrag moves the
 * unit and has GreyBlockPosition show a grey marker on the free cell under the cursor. OnMouseUp
 * either snaps the unit into that cell through CreateUnit or sends it back to its panel slot.
 * Occupancy lives in the gridStatus array owned by the UnitsPanel on "Right Top Panel", so every
 * copy of this script shares one board, and a placed unit's status flag blocks further dragging.
 */
using UnityEngine;
public class UnitPanel : MonoBehaviour
{
    /// <summary>
    /// Unit type index, copied from the Unit component in Start; it indexes unitsCost and the panel
    /// slot positions.
    /// </summary>
    public int type;
    /// <summary>
    /// Screen position of the unit at mouse-down; only its z, the distance from the camera, is
    /// reused, so the dragged unit keeps the same depth.
    /// </summary>
    Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the unit and the cursor at mouse-down, added back on every move so
    /// the unit does not jump to sit under the cursor.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Occupied board cells indexed [row, column]. Start replaces this static array with the one
    /// held by UnitsPanel, so writes here are seen by the panel and by every other unit. This class
    /// only checks rows 0 to 3 of the five.
    /// </summary>
    public static bool[,] gridStatus = new bool[5, 4];
    /// <summary>
    /// Board layout as [row, column, field]. Fields 0 and 1 are the x range and fields 2 and 3 the
    /// z range a drop must fall inside; 4 and 5 are the cell centre's x and z, and 6 is its height
    /// y. Columns are about 1.2 wide with a 0.01 gap (column 0 spans x -2.7 to -1.51, centre -2.1),
    /// and rows step by 1 in z from -5 to -1, so a cursor in a gap matches no cell.
    /// </summary>
    float[,,] grid = new float[,,] {{{-2.7f, -1.51f, -5, -4.01f, -2.1f, -4.5f, 0},
                                     {-1.5f, -0.31f, -5, -4.01f, -0.9f, -4.5f, 0},
                                     {-0.3f, 0.89f, -5, -4.01f, 0.3f, -4.5f, 0},
                                     {0.9f, 2.1f, -5, -4.01f, 1.5f, -4.5f, 0}},
                                    {{-2.7f, -1.51f, -4, -3.01f, -2.1f, -3.5f, 0},
                                     {-1.5f, -0.31f, -4, -3.01f, -0.9f, -3.5f, 0},
                                     {-0.3f, 0.89f, -4, -3.01f, 0.3f, -3.5f, 0},
                                     {0.9f, 2.1f, -4, -3.01f, 1.5f, -3.5f, 0}},
                                    {{-2.7f, -1.51f, -3, -2.01f, -2.1f, -2.5f, 0},
                                     {-1.5f, -0.31f, -3, -2.01f, -0.9f, -2.5f, 0},
                                     {-0.3f, 0.89f, -3, -2.01f, 0.3f, -2.5f, 0},
                                     {0.9f, 2.1f, -3, -2.01f, 1.5f, -2.5f, 0}},
                                    {{-2.7f, -1.51f, -2, -1, -2.1f, -1.5f, 0},
                                     {-1.5f, -0.31f, -2, -1, -0.9f, -1.5f, 0},
                                     {-0.3f, 0.89f, -2, -1, 0.3f, -1.5f, 0},
                                     {0.9f, 2.1f, -2, -1, 1.5f, -1.5f, 0}} };
    GameObject rightPanel;
    GameObject units;
    GameObject player;
    /// <summary>
    /// Preview marker that snaps to the free cell under the cursor while dragging.
    /// </summary>
    GameObject greyImage;
    /// <summary>
    /// Second marker, shown during a drag but never moved by this class, so it stays where Start
    /// created it, at the unit's starting position.
    /// </summary>
    GameObject greyImageBase;
    public GameObject greyBlock;
    /// <summary>
    /// Coin balance read from the PlayerPrefs key "coins" on mouse down and drag; CreateUnit reuses
    /// the field for the negative charge.
    /// </summary>
    int coins;
    int[] unitsCost;
    /// <summary>
    /// Finds the panel and player objects by name, borrows the shared board and cost arrays from
    /// UnitsPanel, and builds both grey markers hidden, scaled to 0.3 and turned the same way. It
    /// must run before any mouse event, because those index unitsCost and move the markers.
    /// </summary>
    void Start()
    {
        rightPanel = GameObject.Find("Right Top Panel");
        player = GameObject.Find("Player Fields");
        gridStatus = rightPanel.GetComponent<UnitsPanel>().gridStatus;
        unitsCost = rightPanel.GetComponent<UnitsPanel>().unitsCost;
        type = GetComponent<Unit>().type;
        greyImage = Instantiate(greyBlock, transform.position, Quaternion.identity);
        greyImage.transform.rotation = Quaternion.LookRotation(new Vector3(0f, 180, -180));
        greyImage.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        greyImage.SetActive(false);
        greyImageBase = Instantiate(greyBlock, transform.position, Quaternion.identity);
        greyImageBase.transform.rotation = Quaternion.LookRotation(new Vector3(0f, 180, -180));
        greyImageBase.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        greyImageBase.SetActive(false);
    }

    /// <summary>
    /// Starts a drag only for a unit not yet placed whose cost the saved balance covers: 60 coins
    /// allow type 0 (cost 50) but not type 1 (cost 70). Otherwise nothing happens and screenPoint
    /// and offset keep any earlier values.
    /// </summary>
    void OnMouseDown() {
        coins = PlayerPrefs.GetInt("coins");
        if (!GetComponent<Unit>().status && coins >= unitsCost[type])
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset is measured at the unit's own screen depth, so adding it back later
            // restores the exact grab point.
            offset = gameObject.transform.position -
            Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
    }
    /// <summary>
    /// Runs every frame the button is held. It rechecks both conditions, updates the preview
    /// marker, then moves the unit to the cursor plus offset, so a balance that falls below the
    /// cost mid-drag freezes the unit where it is.
    /// </summary>
    void OnMouseDrag() {
        coins = PlayerPrefs.GetInt("coins");
        if (!GetComponent<Unit>().status && coins >= unitsCost[type])
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            GreyBlockPosition();
            greyImageBase.SetActive(true);
            transform.position = curPosition;
        }
    }

    /// <summary>
    /// Tests the 16 cells in row-major order and takes the first free one whose x and z ranges hold
    /// the drop point. The coin check uses the value last read by OnMouseDown or OnMouseDrag, since
    /// nothing rereads PlayerPrefs here.
    /// </summary>
    void OnMouseUp()
    {
        if (!GetComponent<Unit>().status && coins >= unitsCost[type])
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            // Example: a drop at x 0.5, z -3.5 fails every row 0 test (z above -4.01), fails cells
            // [1,0] and [1,1] on x, and matches [1,2], so the unit snaps to (0.3, 0, -3.5).
            if (curPosition.x >= grid[0, 0, 0] && curPosition.x <= grid[0, 0, 1] && curPosition.z >= grid[0, 0, 2] && curPosition.z <= grid[0, 0, 3] && !gridStatus[0,0])
            {
                CreateUnit(grid[0, 0, 4], grid[0, 0, 5], grid[0, 0, 6], 0, 0);
            }
            else if (curPosition.x >= grid[0, 1, 0] && curPosition.x <= grid[0, 1, 1] && curPosition.z >= grid[0, 1, 2] && curPosition.z <= grid[0, 1, 3] && !gridStatus[0, 1])
            {
                CreateUnit(grid[0, 1, 4], grid[0, 1, 5], grid[0, 1, 6], 0, 1);
            }
            else if (curPosition.x >= grid[0, 2, 0] && curPosition.x <= grid[0, 2, 1] && curPosition.z >= grid[0, 2, 2] && curPosition.z <= grid[0, 2, 3] && !gridStatus[0, 2])
            {
                CreateUnit(grid[0, 2, 4], grid[0, 2, 5], grid[0, 2, 6], 0, 2);
            }
            else if (curPosition.x >= grid[0, 3, 0] && curPosition.x <= grid[0, 3, 1] && curPosition.z >= grid[0, 3, 2] && curPosition.z <= grid[0, 3, 3] && !gridStatus[0, 3])
            {
                CreateUnit(grid[0, 3, 4], grid[0, 3, 5], grid[0, 3, 6], 0, 3);
            }
            else if (curPosition.x >= grid[1, 0, 0] && curPosition.x <= grid[1, 0, 1] && curPosition.z >= grid[1, 0, 2] && curPosition.z <= grid[1, 0, 3] && !gridStatus[1, 0])
            {
                CreateUnit(grid[1, 0, 4], grid[1, 0, 5], grid[1, 0, 6], 1, 0);
            }
            else if (curPosition.x >= grid[1, 1, 0] && curPosition.x <= grid[1, 1, 1] && curPosition.z >= grid[1, 1, 2] && curPosition.z <= grid[1, 1, 3] && !gridStatus[1, 1])
            {
                CreateUnit(grid[1, 1, 4], grid[1, 1, 5], grid[1, 1, 6], 1, 1);
            }
            else if (curPosition.x >= grid[1, 2, 0] && curPosition.x <= grid[1, 2, 1] && curPosition.z >= grid[1, 2, 2] && curPosition.z <= grid[1, 2, 3] && !gridStatus[1, 2])
            {
                CreateUnit(grid[1, 2, 4], grid[1, 2, 5], grid[1, 2, 6], 1, 2);
            }
            else if (curPosition.x >= grid[1, 3, 0] && curPosition.x <= grid[1, 3, 1] && curPosition.z >= grid[1, 3, 2] && curPosition.z <= grid[1, 3, 3] && !gridStatus[1, 3])
            {
                CreateUnit(grid[1, 3, 4], grid[1, 3, 5], grid[1, 3, 6], 1, 3);
            }
            else if (curPosition.x >= grid[2, 0, 0] && curPosition.x <= grid[2, 0, 1] && curPosition.z >= grid[2, 0, 2] && curPosition.z <= grid[2, 0, 3] && !gridStatus[2, 0])
            {
                CreateUnit(grid[2, 0, 4], grid[2, 0, 5], grid[2, 0, 6], 2, 0);
            }
            else if (curPosition.x >= grid[2, 1, 0] && curPosition.x <= grid[2, 1, 1] && curPosition.z >= grid[2, 1, 2] && curPosition.z <= grid[2, 1, 3] && !gridStatus[2, 1])
            {
                CreateUnit(grid[2, 1, 4], grid[2, 1, 5], grid[2, 1, 6], 2, 1);
            }
            else if (curPosition.x >= grid[2, 2, 0] && curPosition.x <= grid[2, 2, 1] && curPosition.z >= grid[2, 2, 2] && curPosition.z <= grid[2, 2, 3] && !gridStatus[2, 2])
            {
                CreateUnit(grid[2, 2, 4], grid[2, 2, 5], grid[2, 2, 6], 2, 2);
            }
            else if (curPosition.x >= grid[2, 3, 0] && curPosition.x <= grid[2, 3, 1] && curPosition.z >= grid[2, 3, 2] && curPosition.z <= grid[2, 3, 3] && !gridStatus[2, 3])
            {
                CreateUnit(grid[2, 3, 4], grid[2, 3, 5], grid[2, 3, 6], 2, 3);
            }
            else if (curPosition.x >= grid[3, 0, 0] && curPosition.x <= grid[3, 0, 1] && curPosition.z >= grid[3, 0, 2] && curPosition.z <= grid[3, 0, 3] && !gridStatus[3, 0])
            {
                CreateUnit(grid[3, 0, 4], grid[3, 0, 5], grid[3, 0, 6], 3, 0);
            }
            else if (curPosition.x >= grid[3, 1, 0] && curPosition.x <= grid[3, 1, 1] && curPosition.z >= grid[3, 1, 2] && curPosition.z <= grid[3, 1, 3] && !gridStatus[3, 1])
            {
                CreateUnit(grid[3, 1, 4], grid[3, 1, 5], grid[3, 1, 6], 3, 1);
            }
            else if (curPosition.x >= grid[3, 2, 0] && curPosition.x <= grid[3, 2, 1] && curPosition.z >= grid[3, 2, 2] && curPosition.z <= grid[3, 2, 3] && !gridStatus[3, 2])
            {
                CreateUnit(grid[3, 2, 4], grid[3, 2, 5], grid[3, 2, 6], 3, 2);
            }
            else if (curPosition.x >= grid[3, 3, 0] && curPosition.x <= grid[3, 3, 1] && curPosition.z >= grid[3, 3, 2] && curPosition.z <= grid[3, 3, 3] && !gridStatus[3, 3])
            {
                CreateUnit(grid[3, 3, 4], grid[3, 3, 5], grid[3, 3, 6], 3, 3);
            }
            else
            {
                // No free cell matched, whether the drop was in a gap, on an occupied cell or off
                // the board: hide the base marker and return the unit to panelGrid[type] so it can
                // be dragged again.
                greyImageBase.SetActive(false);
                transform.position = rightPanel.GetComponent<UnitsPanel>().panelGrid[type];
            }
        }
    }
    /// <summary>
    /// Commits a placement. The argument order is x, z, y because callers pass grid fields 4, 5 and
    /// 6, and they are rearranged into (x, y, z) here. Setting status true makes every later mouse
    /// handler ignore this unit.
    /// </summary>
    void CreateUnit(float x, float z, float y, int i, int j)
    {
        transform.position = new Vector3(x, y, z);
        transform.rotation = Quaternion.LookRotation(new Vector3(0f, 180, 0));
        GetComponent<Unit>().status = true;
        // The markers belong to this unit alone, so both are destroyed once it is placed.
        Destroy(greyImage);
        Destroy(greyImageBase);
        // UnitsPanel files this object under column j and clones a fresh unit of the same type
        // into the panel slot, so another of this type can be dragged.
        rightPanel.GetComponent<UnitsPanel>().CreateUnit(type, j);
        GetComponent<Unit>().row = i;
        GetComponent<Unit>().column = j;
        GetComponent<Unit>().getEnemies(j);
        // Marks the cell taken, so no unit can be dropped on or previewed there again.
        gridStatus[i, j] = true;
        // The charge starts as the negated table cost, but the switch replaces it for types 0, 1
        // and 2 with 50, 100 and 70; type 1 is charged 100 although unitsCost[1] is 70.
        coins = -unitsCost[type];
        switch (type)
        {
            case 0:
                coins = -50;
                break;
            case 1:
                coins = -100;
                break;
            case 2:
                coins = -70;
                break;
        }
        // The negative amount goes to the Player component on "Player Fields"; this class does not
        // write the saved balance.
        player.GetComponent<Player>().UpdateCoins(coins, true);
    }
    /// <summary>
    /// Moves the preview marker to the centre of the first free cell under the cursor, using the
    /// same bounds and order as OnMouseUp, so the preview shows where a release would land. The
    /// marker is switched on before the tests and off when none match, so it is visible only over a
    /// valid cell.
    /// </summary>
    void GreyBlockPosition()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        greyImage.SetActive(true);
        if (curPosition.x >= grid[0, 0, 0] && curPosition.x <= grid[0, 0, 1] && curPosition.z >= grid[0, 0, 2] && curPosition.z <= grid[0, 0, 3] && !gridStatus[0, 0])
        {
            // Fields are passed as (x, y, z) = (4, 6, 5) to put the marker at the cell centre on
            // the board surface.
            greyImage.transform.position = new Vector3(grid[0, 0, 4], grid[0, 0, 6], grid[0, 0, 5]);
        }
        else if (curPosition.x >= grid[0, 1, 0] && curPosition.x <= grid[0, 1, 1] && curPosition.z >= grid[0, 1, 2] && curPosition.z <= grid[0, 1, 3] && !gridStatus[0, 1])
        {
            greyImage.transform.position = new Vector3(grid[0, 1, 4], grid[0, 1, 6], grid[0, 1, 5]);
        }
        else if (curPosition.x >= grid[0, 2, 0] && curPosition.x <= grid[0, 2, 1] && curPosition.z >= grid[0, 2, 2] && curPosition.z <= grid[0, 2, 3] && !gridStatus[0, 2])
        {
            greyImage.transform.position = new Vector3(grid[0, 2, 4], grid[0, 2, 6], grid[0, 2, 5]);
        }
        else if (curPosition.x >= grid[0, 3, 0] && curPosition.x <= grid[0, 3, 1] && curPosition.z >= grid[0, 3, 2] && curPosition.z <= grid[0, 3, 3] && !gridStatus[0, 3])
        {
            greyImage.transform.position = new Vector3(grid[0, 3, 4], grid[0, 3, 6], grid[0, 3, 5]);
        }
        else if (curPosition.x >= grid[1, 0, 0] && curPosition.x <= grid[1, 0, 1] && curPosition.z >= grid[1, 0, 2] && curPosition.z <= grid[1, 0, 3] && !gridStatus[1, 0])
        {
            greyImage.transform.position = new Vector3(grid[1, 0, 4], grid[1, 0, 6], grid[1, 0, 5]);
        }
        else if (curPosition.x >= grid[1, 1, 0] && curPosition.x <= grid[1, 1, 1] && curPosition.z >= grid[1, 1, 2] && curPosition.z <= grid[1, 1, 3] && !gridStatus[1, 1])
        {
            greyImage.transform.position = new Vector3(grid[1, 1, 4], grid[1, 1, 6], grid[1, 1, 5]);
        }
        else if (curPosition.x >= grid[1, 2, 0] && curPosition.x <= grid[1, 2, 1] && curPosition.z >= grid[1, 2, 2] && curPosition.z <= grid[1, 2, 3] && !gridStatus[1, 2])
        {
            greyImage.transform.position = new Vector3(grid[1, 2, 4], grid[1, 2, 6], grid[1, 2, 5]);
        }
        else if (curPosition.x >= grid[1, 3, 0] && curPosition.x <= grid[1, 3, 1] && curPosition.z >= grid[1, 3, 2] && curPosition.z <= grid[1, 3, 3] && !gridStatus[1, 3])
        {
            greyImage.transform.position = new Vector3(grid[1, 3, 4], grid[1, 3, 6], grid[1, 3, 5]);
        }
        else if (curPosition.x >= grid[2, 0, 0] && curPosition.x <= grid[2, 0, 1] && curPosition.z >= grid[2, 0, 2] && curPosition.z <= grid[2, 0, 3] && !gridStatus[2, 0])
        {
            greyImage.transform.position = new Vector3(grid[2, 0, 4], grid[2, 0, 6], grid[2, 0, 5]);
        }
        else if (curPosition.x >= grid[2, 1, 0] && curPosition.x <= grid[2, 1, 1] && curPosition.z >= grid[2, 1, 2] && curPosition.z <= grid[2, 1, 3] && !gridStatus[2, 1])
        {
            greyImage.transform.position = new Vector3(grid[2, 1, 4], grid[2, 1, 6], grid[2, 1, 5]);
        }
        else if (curPosition.x >= grid[2, 2, 0] && curPosition.x <= grid[2, 2, 1] && curPosition.z >= grid[2, 2, 2] && curPosition.z <= grid[2, 2, 3] && !gridStatus[2, 2])
        {
            greyImage.transform.position = new Vector3(grid[2, 2, 4], grid[2, 2, 6], grid[2, 2, 5]);
        }
        else if (curPosition.x >= grid[2, 3, 0] && curPosition.x <= grid[2, 3, 1] && curPosition.z >= grid[2, 3, 2] && curPosition.z <= grid[2, 3, 3] && !gridStatus[2, 3])
        {
            greyImage.transform.position = new Vector3(grid[2, 3, 4], grid[2, 3, 6], grid[2, 3, 5]);
        }
        else if (curPosition.x >= grid[3, 0, 0] && curPosition.x <= grid[3, 0, 1] && curPosition.z >= grid[3, 0, 2] && curPosition.z <= grid[3, 0, 3] && !gridStatus[3, 0])
        {
            greyImage.transform.position = new Vector3(grid[3, 0, 4], grid[3, 0, 6], grid[3, 0, 5]);
        }
        else if (curPosition.x >= grid[3, 1, 0] && curPosition.x <= grid[3, 1, 1] && curPosition.z >= grid[3, 1, 2] && curPosition.z <= grid[3, 1, 3] && !gridStatus[3, 1])
        {
            greyImage.transform.position = new Vector3(grid[3, 1, 4], grid[3, 1, 6], grid[3, 1, 5]);
        }
        else if (curPosition.x >= grid[3, 2, 0] && curPosition.x <= grid[3, 2, 1] && curPosition.z >= grid[3, 2, 2] && curPosition.z <= grid[3, 2, 3] && !gridStatus[3, 2])
        {
            greyImage.transform.position = new Vector3(grid[3, 2, 4], grid[3, 2, 6], grid[3, 2, 5]);
        }
        else if (curPosition.x >= grid[3, 3, 0] && curPosition.x <= grid[3, 3, 1] && curPosition.z >= grid[3, 3, 2] && curPosition.z <= grid[3, 3, 3] && !gridStatus[3, 3])
        {
            greyImage.transform.position = new Vector3(grid[3, 3, 4], grid[3, 3, 6], grid[3, 3, 5]);
        }
        else
        {
            // Over a gap, an occupied cell or off the board: no preview is shown.
            greyImage.SetActive(false);
        }
    }
}
