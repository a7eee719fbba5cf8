/*
 * Drives one placed unit on the grid cell given by row and column. getEnemies binds the enemy
 * array for the unit's column. While status is true, Update makes a type 0 unit strike nearby
 * enemies and a type 3 unit fire bullets on a shared cooldown, in both cases only when Enemies
 * counts foes in that column. When health runs out, the unit tells Enemies, frees its grid cell in
 * UnitsPanel and destroys itself.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{

    GameObject enemiesObj;
    public int row;
    public int column;
    GameObject[] enemies;
    public int health = 100;
    [HideInInspector]
    public bool status;                                 // false - если юнит не работает, true - работает.
    /// <summary>
    /// This is a ring buffer of the last 50 spawned bullets. bulletsIndex wraps to 0, and
    /// overwriting a slot only drops the array reference.
    /// </summary>
    GameObject[] bullets = new GameObject[50];

    public GameObject bulletBlock;
    Vector3 position;

    private float fireRate = 2;                        // Юнит постоянно создает префаб болта с определенной периодичностью
    private float nextFire = 1.0f;                      // fireRate - частота атаки любого юнита

    int bulletsCount;
    int bulletsIndex;

    public int type;

    void Start()
    {
        rightPanel = GameObject.Find("Right Top Panel");
        enemiesObj = GameObject.Find("Enemies");
    }

    GameObject rightPanel;

    /// <summary>
    /// Columns 0 to 3 pick the matching Enemies array, and any other value leaves enemies as it
    /// was. Type 0 units need this called before they become active, because Update walks this
    /// array.
    /// </summary>
    public void getEnemies(int column)
    {
        switch (column)
        {
            case 0:
                enemies = enemiesObj.GetComponent<Enemies>().enemiesFirst;
                break;
            case 1:
                enemies = enemiesObj.GetComponent<Enemies>().enemiesSecond;
                break;
            case 2:
                enemies = enemiesObj.GetComponent<Enemies>().enemiesThird;
                break;
            case 3:
                enemies = enemiesObj.GetComponent<Enemies>().enemiesFourth;
                break;

            default: break;
        }
    }

    float yPosition;
    void Update()
    {
        if (status == true)                              // status - работает или нет
        {

            // Every enemy that is ahead in z by more than 0 and at most 0.6 takes 20 damage in the
            // same frame. The cooldown then restarts, fireRate seconds from now.
            if (type == 0 && Time.time > nextFire && enemiesObj.GetComponent<Enemies>().enemiesCount[column] > 0 && status == true)
            {
                for (int i = 0; i < enemies.Length; ++i)
                {
                    if (enemies[i] != null)
                    {
                        if ((enemies[i].transform.position.z - transform.position.z) > 0)
                        {
                            if ((enemies[i].transform.position.z - transform.position.z) <= 0.6f)
                            {
                                GetComponent<Animator>().Play("attack01");
                                enemies[i].GetComponent<Enemy>().health -= 20;
                                nextFire = Time.time + fireRate;
                            }
                        }

                    }
                }
            }

            if (type == 3 && Time.time > nextFire && enemiesObj.GetComponent<Enemies>().enemiesCount[column] > 0 && status == true)
            {

                nextFire = Time.time + fireRate;
                // The bullet spawns 0.1 above the unit and is given the column and the unit's
                // position.
                position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);                                      // 1. Создается префаб объекта болта 
                if (bulletsIndex >= bullets.Length)
                    bulletsIndex = 0;
                bullets[bulletsIndex] = Instantiate(bulletBlock, position, Quaternion.identity);
                bullets[bulletsIndex].GetComponent<Bullet>().column = column;
                bullets[bulletsIndex].GetComponent<Bullet>().unitPosition = transform.position;
                bulletsCount++;
                bulletsIndex++;
            }

            // The death check sits inside the status block, so this code never removes an inactive
            // unit.
            if (health <= 0)
            {
                Debug.Log(gameObject.transform.position.y, gameObject);
                enemiesObj.GetComponent<Enemies>().goEnemies(column, transform.position.y);
                rightPanel.GetComponent<UnitsPanel>().gridStatus[row, column] = false;
                rightPanel.GetComponent<UnitsPanel>().unitsIndex[column]--;
                Destroy(gameObject);

            }
        }
    }
}
