/*
 * Removes whatever leaves this trigger, in either 2D or 3D physics. Enemy-tagged objects go
 * through cEnemy2.Destroy, which clears the level's perfect flag and asks the level to remove the
 * enemy; anything else is destroyed directly.
 */
using UnityEngine;

public class cDestroyByBoundary : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<cEnemy2>().Destroy();
        }
        else
        {
            Destroy(other.gameObject);
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<cEnemy2>().Destroy();
        }
        else
        {
            Destroy(other.gameObject);
        }
    }
}
