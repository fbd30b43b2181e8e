/*
 * Controls the player ship. Update reads input, fires the gun and handles death; FixedUpdate
 * pushes the rigidbody sideways and clamps x to ±clamp. When HP drops below 1 the ship explodes
 * and hides. After 4 seconds it either respawns, spending a life and getting a 5 second shield and
 * 2 seconds of GodMode, or shows game over if no lives remain.
 */
using UnityEngine;

public class cPlayer : MonoBehaviourSingleton<cPlayer> {
    public float clamp;
    [HideInInspector]
    public cGun gun;
    public cShield Shield;
    public GameObject Explosion;
    public bool dead { get; private set; }

    private Rigidbody2D rb;
    private SpriteRenderer spriteRenderer;
    private PolygonCollider2D polygonColider;
    private ParticleSystem particleSystem;
    public float speed = 5;
    public int HP = 100;
    bool GodMode;
    [HideInInspector]
    public bool CanShot = true;
    public static bool ShipInputActive = true;
    public GameObject MeteorColider;
    private void Start() {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        this.gun = this.gameObject.GetComponent<cGun>();
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        polygonColider = this.gameObject.GetComponent<PolygonCollider2D>();
        particleSystem = this.gameObject.GetComponentInChildren<ParticleSystem>();
        ShipInputActive = true;
        dead = false;

    }
    private float horizontalCross,horizontalInput;
    private bool fire1;
    private void ReadInput() {
       horizontalCross = D.Dy.GetAxis("Horizontal");
       horizontalInput = Input.GetAxis("Horizontal");
       fire1 = Input.GetButton("Fire1") || D.Dy.GetButton("Fire1");
    }
    private void FixedUpdate() {
        if (CanDoActions()) {
            // Either input source past 0.1 pushes the ship, and both directions can apply in the
            // same step.
            if (horizontalCross > .1f || horizontalInput > 0.1f) {
                rb.AddForce(new Vector2(speed, 0), ForceMode2D.Force);
            }
            if (horizontalCross < -.1f || horizontalInput < -0.1f) {
                rb.AddForce(new Vector2(-speed, 0), ForceMode2D.Force);
            }
            transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, -clamp, clamp), this.transform.position.y, 0);
        }
    }
    private void Update() {
        ReadInput();
        // ShowPlayer(false) sets dead, so this runs once per death. Lives are checked now; the
        // life is only spent in respawn.
        if (HP < 1 && !dead) {
            cGameController.StatisticDeathsAdd();
            Instantiate(Explosion, this.transform.position, Quaternion.identity);
            ShowPlayer(false);
            Shield.Stop();
            if (cGameController.instance.Lives > 0) {
                Invoke("respawn",4);
            } else {
                Invoke("SaveScore",4);
            }
        }if(CanDoActions() && fire1 && CanShot){
            gun.shoot();
        }

    }

    private bool CanDoActions() {
        return ShipInputActive && Time.timeScale != 0 && !dead;
    }

    public void ActiveShield(int seconds) {
        Shield.Active(seconds);
    }

    private void ShowPlayer(bool visible) {
        spriteRenderer.enabled = visible;
        // The hidden ship's collider becomes a trigger so it stops colliding.
        polygonColider.isTrigger = !visible;
        dead = !visible;
        ParticleSystem.EmissionModule emission = particleSystem.emission;
        emission.enabled = visible;
    }

    void respawn() {
        gun.nerfGUN();
        cGameController.LessLive(1);
        ShowPlayer(true);
        transform.position = new Vector2(0, -8.5f);
        ActiveShield(5);
        HP = 100;
        GodMode = true;
        Invoke("GodModeOFF",2);
    }

    void GodModeOFF() {
        GodMode = false;
    }
    public void hit(int damage) {
        if (!GodMode) {
            HP -= damage;
        }
    }
    void SaveScore() {

        cGameController.ShowGameOver();
    }

    /// <summary>
    /// Ramming an enemy zeroes the enemy's HP every time, and the player's HP unless GodMode is on.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {
        if (other.transform.tag == "Enemy") {
            if (!GodMode) {
                HP = 0;
            }
            other.transform.GetComponent<cEnemy2>().HP = 0;
        }
    }
}
