/*
 * A boss enemy that wanders between random points and fires at the player on a randomised timer.
 * Start finds the player by tag and picks the first target point and the first shot interval.
 * FixedUpdate moves the boss toward that point and picks a new one on arrival. Update accumulates
 * time, handles death, fires the pattern chosen by shootFunction, re-rolls the interval, and
 * refreshes the hit flash inherited from cEnemy.
 */
using UnityEngine;

public class cBoss : cEnemy
{
    public int maxX = 15;
    public int maxY = 10;
    public int minY = -1;
    public float FlySpeed;

    public GameObject BossBullet;

    public float ShootFeqrency;
    /// <summary>
    /// Interval used for the next volley, re-rolled after each one; for example, ShootFeqrency 3
    /// gives intervals between 2 and 4 seconds.
    /// </summary>
    private float ShootFeqrencyLocal;
    private float Timer;

    /// <summary>
    /// 1 selects ShootClassic, 2 ShootTwice and 3 ShootFocus; any other value fires nothing, but
    /// the timer still resets.
    /// </summary>
    public int shootFunction = 1;
    private GameObject player;
    private Vector2 FlyPos;
    public float rotacion;

    // Use this for initialization
    public override void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        FlyPos = FindRandomPos();
        transform.rotation = Quaternion.Euler(0, 0, rotacion);
        ShootFeqrencyLocal = ShootFeqrency + Random.Range(-1.0f, 1.0f);
        initializeSprites();
    }

    public void Destroy()
    {
        Level.BossKilled(gameObject);
        Level.remove(null);
        Destroy(gameObject);
    }
    // Update is called once per frame
    protected void Update()
    {
        Timer += Time.deltaTime;
        
        // Death path: score, explosion, kill statistic and optional boss drop, then the level is
        // told the boss is gone before the object is destroyed.
        if (HP < 1)
        {
            if (AddScore)
            {
                cGameController.AddScore(Score);
            }
            Instantiate(Explosion, transform.position, Quaternion.identity);
            cGameController.StatisticKilledBossAdd();
            if (MakeDrop)
            {
                Level.DropInstance.drawDropBoss(transform.position);
            }
            Level.BossKilled(gameObject);
            Level.remove(null);
            Destroy(gameObject);
        }

        if (Timer >= ShootFeqrencyLocal)
        {
            if (shootFunction == 1)
            {
                ShootClassic();
            }
            else if (shootFunction == 2)
            {
                ShootTwice();
            }
            else if (shootFunction == 3)
            {
                ShootFocus();
            }
            // Subtracting the interval instead of zeroing the timer keeps this frame's overshoot,
            // so the firing rate does not drift with frame time.
            Timer -= ShootFeqrencyLocal;
            ShootFeqrencyLocal = ShootFeqrency + Random.Range(-1.0f, 1.0f);
        }
        
        hitCalculate();
    }

    protected void FixedUpdate()
    {
        FlyToPos(FlyPos);
    }

    protected virtual void ShootClassic()
    {
        if (player != null)
        {
            Quaternion Rot = FindRotationToPLayer(player.transform.position);
            Rot.z += Mathf.Deg2Rad * Random.Range(-10.0f, 10.0f);
            Instantiate(BossBullet, new Vector3(transform.position.x, transform.position.y - 0.25f, 0), Rot);
        }
    }

    protected void ShootTwice()
    {
        if (player == null)
        {
            return;
        }
        Quaternion Rot = FindRotationToPLayer(player.transform.position);
        Rot.z += Mathf.Deg2Rad * Random.Range(-10.0f, 10.0f);
        Instantiate(BossBullet, new Vector3(transform.position.x + 1.375f, transform.position.y - 2.75f, 0), Rot);
        Instantiate(BossBullet, new Vector3(transform.position.x - 1.375f, transform.position.y - 2.75f, 0), Rot);
    }

    protected void ShootFocus()
    {
        if (player == null)
        {
            return;
        }
        Quaternion Rot = FindRotationToPLayer(player.transform.position);
        Rot.z += Mathf.Deg2Rad * Random.Range(-10.0f, 10.0f);
        // The offsets scale with localScale so both muzzles follow the sprite size; for example,
        // scale 2 puts them 1.46 units to each side and 2 units below.
        Instantiate(BossBullet, new Vector3(transform.position.x + 0.73f * transform.localScale.x, transform.position.y - 1 * transform.localScale.y, 0), Rot);
        Instantiate(BossBullet, new Vector3(transform.position.x - 0.73f * transform.localScale.x, transform.position.y - 1 * transform.localScale.y, 0), Rot);
    }

    protected Quaternion FindRotationToPLayer(Vector2 target)
    {
        // Atan2 gives the direction's angle from +X, and subtracting 90 yields a rotation whose
        // local up axis points at the target, which cBullet uses as its travel direction.
        var dir = (target - (Vector2)transform.position).normalized;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = new Vector3(0, 0, angle - 90);
        return rotation;
    }

    protected void FlyToPos(Vector2 target)
    {
        transform.position = Vector2.MoveTowards(transform.position, target, FlySpeed * Time.fixedDeltaTime);
        // Coming within 0.5 units counts as arrival, and a fresh target is chosen, so the boss
        // keeps moving.
        if (Vector2.Distance(transform.position, target) < 0.5f)
        {
            FlyPos = FindRandomPos();
        }
    }

    protected Vector2 FindRandomPos()
    {
        // The int overload of Random.Range excludes the maximum, so with the defaults x lies in
        // -15..14 and y in -1..9.
        return new Vector2(Random.Range(-maxX, maxX), Random.Range(minY, maxY));
    }
}
