/*
 * A pickup that, when a living player touches it, spawns its pick sound object, adds value to
 * money and destroys itself.
 */
using UnityEngine;

public class cCoin : MonoBehaviour
{

    public int value;
    public GameObject PickAudio;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (cPlayer.instance.dead)
            {
                return;
            }
            Instantiate(PickAudio);
            cGameController.AddMoney(value);
            Destroy(gameObject);
        }
    }
}
