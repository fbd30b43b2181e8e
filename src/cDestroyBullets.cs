/*
 * A trigger zone that destroys anything tagged playerBullet entering it and leaves other tags
 * alone.
 */
using UnityEngine;

public class cDestroyBullets : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "playerBullet")
        {
            Destroy(other.gameObject);
        }
    }
}
