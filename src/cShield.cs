using UnityEngine;

/// <summary>
/// Player shield on a child object: while on, its sprite shows and its trigger removes enemy
/// bullets.
/// </summary>
public class cShield : MonoBehaviour {
    private bool active;

    void Start() {
        Stop();
    }

    /// <summary>
    /// A new call restarts the timer, so the shield lasts the given seconds from now.
    /// </summary>
    public void Active(int seconds) {
        CancelInvoke("Stop");
        SetShield(true);
        Invoke("Stop", seconds);
    }

    public void Stop() {
        CancelInvoke("Stop");
        SetShield(false);
    }

    private void SetShield(bool on) {
        active = on;
        GetComponent<SpriteRenderer>().enabled = on;
        GetComponent<Collider2D>().enabled = on;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (active && other.tag == "EnemyBullet") {
            Destroy(other.gameObject);
        }
    }
}
