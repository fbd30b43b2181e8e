/*
 * On contact with the player, records the crystal colour, adds Score, spawns the pick sound and
 * destroys itself, without checking whether the player is dead.
 */
using UnityEngine;

public class cCrystal : MonoBehaviour
{
    public GameObject PickAudio;
    public int Score;
    public CrystalColor color;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            cGameController.AddCrystal(color);
            cGameController.AddScore(Score);
            Instantiate(PickAudio);
            Destroy(gameObject);
        }
    }
}
