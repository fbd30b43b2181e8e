/*
 * A trigger that ends enemy attacks. An attacking enemy entering it is moved to the y of
 * yPositionTeleport, with x pulled in to ±11 if it is 12 or more from the centre, and EndAttack
 * then sends it back toward its slot. Drop items and enemy bullets entering are destroyed, and
 * enemies in other states pass through.
 */
using UnityEngine;

public class cEnemyTeleporter : MonoBehaviour {
    
    public Transform yPositionTeleport;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Enemy")
        {
            GameObject enemy = other.gameObject;
            cEnemy2 script = enemy.GetComponent<cEnemy2>();
            if (script.AccualState == cEnemy2.State.Attack)
            {
                enemy.transform.position = new Vector2(enemy.transform.position.x, yPositionTeleport.position.y);

                if (Mathf.Abs(enemy.transform.position.x) >= 12)
                {
                    if (enemy.transform.position.x > 0)
                    {
                        enemy.transform.position = new Vector2(11, yPositionTeleport.position.y);
                    }
                    else
                    {
                        enemy.transform.position = new Vector2(-11, yPositionTeleport.position.y);
                    }
                }

                enemy.GetComponent<cEnemy2>().EndAttack();
            }
        }
        else if(other.tag == "Drop Item" || other.tag == "EnemyBullet")
        {
            Destroy(other.gameObject);
        }


    }
}
