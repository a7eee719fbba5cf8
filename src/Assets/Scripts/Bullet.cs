/*
 * Moves a shot forward along z each frame, starting just above a unit's position. In its own lane
 * it hits the first live enemy it crosses, taking 20 health and destroying itself; otherwise it
 * vanishes past the far end of the field.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int column;
    public Vector3 unitPosition;
    public float speed = 4f;

    GameObject[] enemies;
    float hitDistance = 0.3f;                           // an enemy this close ahead is hit
    float previousZ;

    void Start()
    {
        Enemies enemiesField = GameObject.Find("Enemies").GetComponent<Enemies>();
        // column picks the lane's enemy array, so it must be 0..3: Update reads enemies every
        // frame.
        switch (column)
        {
            case 0:
                enemies = enemiesField.enemiesFirst;
                break;
            case 1:
                enemies = enemiesField.enemiesSecond;
                break;
            case 2:
                enemies = enemiesField.enemiesThird;
                break;
            case 3:
                enemies = enemiesField.enemiesFourth;
                break;
        }
        transform.position = new Vector3(unitPosition.x, unitPosition.y + 0.1f, unitPosition.z);
    }

    void Update()
    {
        // Keeping the z from before the step lets the hit test cover the whole distance moved this
        // frame. For example, speed 4 at deltaTime 0.05 moves from 1.0 to 1.2, and an enemy at z
        // 1.1 is hit because 1.0 ≤ 1.1 ≤ 1.2 + 0.3.
        previousZ = transform.position.z;
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Time.deltaTime * speed);

        for (int i = 0; i < enemies.Length; i++)
        {
            if (enemies[i] != null && enemies[i].activeSelf)
            {
                float enemyZ = enemies[i].transform.position.z;
                if (enemyZ >= previousZ && enemyZ <= transform.position.z + hitDistance)
                {
                    enemies[i].GetComponent<Enemy>().health -= 20;
                    Destroy(gameObject);
                    // Destroy takes effect later, so the return is what stops the loop from
                    // hitting a second enemy in the same frame.
                    return;
                }
            }
        }

        if (transform.position.z > 5.5f)                // past the field's end
        {
            Destroy(gameObject);
        }
    }
}
