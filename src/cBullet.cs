/*
 * A projectile that moves along its local up axis every frame and applies damage on trigger
 * contact, with owner_ deciding whether it hurts enemies or the player. Hits on Enemy-tagged
 * objects and on the player decrement live and destroy the bullet at zero, so live above 1 lets it
 * pass through several targets. Boss and BigBoss hits always destroy it, and BigBoss also receives
 * a point one scale-height above the bullet.
 */
using UnityEngine;

public class cBullet : MonoBehaviour
{
    public int DMG;

    public float Speed;
    public enum Owner
    {
        player, enemy
    }
    public Owner owner_;

    public int live = 1;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (owner_ == Owner.player)
        {
            if (other.tag == "Enemy")
            {
                cEnemy Enemy = other.GetComponent<cEnemy>();
                Enemy.hit(DMG);
                live--;
                if (live == 0)
                {
                    Destroy(gameObject);
                }
            }
            else if (other.tag == "Boss")
            {
                cEnemy Enemy = other.GetComponent<cEnemy>();
                Enemy.hit(DMG);
                Destroy(gameObject);
            }
            else if (other.tag == "BigBoss")
            {
                if (owner_ == Owner.player)
                {
                    cEnemy Enemy = other.GetComponent<cEnemy>();
                    Enemy.hit(DMG, new Vector2(transform.position.x, transform.position.y + transform.localScale.y));
                    Destroy(gameObject);
                }
            }

        }
        else if(owner_ == Owner.enemy && other.tag == "Player"){
            // A dead player neither takes damage nor uses up the bullet.
            if (cPlayer.instance.dead)
            {
                return;
            }
            cPlayer.instance.hit(DMG);
            live--;
            if (live == 0)
            {
                Destroy(gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed * Time.deltaTime;
    }
}
