/*
 * Runs a boss fight. Start shows and fills the shared boss health slider. Update fires a rocket
 * pair at the player every rosketsTimer seconds and performs the death sequence, and hit lowers HP
 * and the slider. Fire1 and Fire2 are public entry points that start fan-shaped BossBullet2
 * volleys. Start must run before Update or hit, because both use the player and slider it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cBigBoss1 : cEnemy {
    /// <summary>
    /// Seconds counted toward the next rocket pair.
    /// </summary>
    float Timer;
    GameObject player;
    public Transform shootPos1;
    public Transform shootPos2;

    public GameObject HitParticle;
    public GameObject BossBullet;
	public GameObject BossBullet2;

    GameObject HpSliderGO;
    UnityEngine.UI.Slider HpSlider;

	/// <summary>
	/// A value of zero or less makes the check in Update true every frame, so a pair fires each
	/// frame.
	/// </summary>
	[Header("Settegins")]
	public float rosketsTimer;
	
    public override void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        player = cPlayer.instance.gameObject;
        HpSliderGO = cGUI.instance.HPBoss1;
        HpSliderGO.SetActive(true);
        HpSlider = HpSliderGO.GetComponent<UnityEngine.UI.Slider>();
        HpSlider.maxValue = HP;
        HpSlider.value = HP;
    }

    void Update()
    {
        Timer += Time.deltaTime;

        if (Timer >= rosketsTimer)
        {
            // Subtracting keeps the overshoot: with rosketsTimer 2 and Timer at 2.1, the next pair
            // comes 1.9 seconds later.
            Timer -= rosketsTimer;
			Rockets();
        }

        // Death is checked after firing, so a final rocket pair can launch in the dying frame;
        // Destroy takes effect at the end of the frame.
        if (HP < 1)
        {
            cGameController.AddScore(Score);
            Instantiate(Explosion, transform.position, Quaternion.identity);
            cGameController.StatisticKilledBigBossAdd();
            Level.DropInstance.drawDropBigBoss(transform.position);
            Level.BigBossKilled(gameObject, 10);
            HpSliderGO.SetActive(false);
            Destroy(gameObject);
        }
    }

    void Rockets()
    {
        // Both rockets use one rotation, aimed from the boss centre rather than from each launch
        // point.
        Quaternion direction = lookForward(player.transform.position);
		// Adds a value directly to the quaternion's z component, so this is an approximate jitter of
		// about ±10 degrees, not an exact rotation.
		direction.z += Mathf.Deg2Rad*Random.Range(-10f, 10f);
        Instantiate(BossBullet, shootPos1.position, direction);
        Instantiate(BossBullet, shootPos2.position, direction);
    }

    public override void hit(int damage, Vector2 pos)
    {
        HP -= damage;
        HpSlider.value = HP;
        Instantiate(HitParticle, pos, Quaternion.identity);
    }

    Quaternion lookForward(Vector2 pos)
    {
        // Atan2 gives the angle from +x, and minus 90 turns the up axis toward pos. A target
        // straight below gives dir (0,-1), angle -90 and a rotation of -180 degrees.
        Vector2 dir = (pos - (Vector2)transform.position).normalized;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        return new Quaternion { eulerAngles = new Vector3(0, 0, angle - 90) };
    }

    public void Fire1()
    {
        // Each call starts a separate coroutine whose bullets spawn over 1.8 seconds, so calls
        // closer together than that overlap.
        StartCoroutine(Fire1Corutine());
    }

    IEnumerator Fire1Corutine()
    {
        // Two passes of nine bullets in five steps 0.1 s apart, widening out from 2.5 units below
        // the boss, with a one-second pause after each pass. Offsets use the current position, so
        // the fan follows a moving boss.
        for(int i =0; i < 2; i++)
        {
            Instantiate(BossBullet2, transform.position + new Vector3(0, -2.5f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(-1.05f, -3.1f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(1.05f, -3.1f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(2.1f, -3.7f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(-2.1f, -3.7f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(3.15f, -4.15f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(-3.15f, -4.15f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(4.2f, -4.6f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(-4.2f, -4.6f), Quaternion.identity);
            yield return new WaitForSeconds(1);
        }
    }

    public void Fire2()
    {
        StartCoroutine(Fire2Corutine());
    }

    IEnumerator Fire2Corutine()
    {
        // Same two-pass, nine-bullet fan and timing as Fire1Corutine.
        for (int i = 0; i < 2; i++)
        {
            Instantiate(BossBullet2, transform.position + new Vector3(0, -2.5f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(-1.05f, -3.1f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(1.05f, -3.1f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(2.1f, -3.7f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(-2.1f, -3.7f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(3.15f, -4.15f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(-3.15f, -4.15f), Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
            Instantiate(BossBullet2, transform.position + new Vector3(4.2f, -4.6f), Quaternion.identity);
            Instantiate(BossBullet2, transform.position + new Vector3(-4.2f, -4.6f), Quaternion.identity);
            yield return new WaitForSeconds(1);
        }
    }
}
