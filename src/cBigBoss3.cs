/*
 * Boss that starts a coroutine every Bullet1Timer seconds, firing Bullet1 from each placed
 * transform in turn. On death it also clears the level's enemies, and on contact it hits the
 * player for 999999.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cBigBoss3 : cEnemy {
    float Timer;

    public GameObject HitParticle;
    public GameObject Bullet1;
    public Transform[] Bullet1Positions;

    GameObject HpSliderGO;
    UnityEngine.UI.Slider HpSlider;

	[Header("Settegins")]
	public float Bullet1Timer;

	
    public override void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        HpSliderGO = cGUI.instance.HPBoss1;
        HpSliderGO.SetActive(true);
        HpSlider = HpSliderGO.GetComponent<UnityEngine.UI.Slider>();
        HpSlider.maxValue = HP;
        HpSlider.value = HP;
    }

    void Update()
    {
        Timer += Time.deltaTime;

        if (Timer >= Bullet1Timer)
        {
            Timer -= Bullet1Timer;
            // Volleys are coroutines, so a new one can start while earlier ones still run. With
            // three positions, one volley lasts 5 × (0.4 + 3 × 0.4) = 8 seconds.
            StartCoroutine(Bullet1Shot());
        }

        if (HP < 1)
        {
            cGameController.AddScore(Score);
            Instantiate(Explosion, transform.position, Quaternion.identity);
            cGameController.StatisticKilledBigBossAdd();
            // Unlike the other two bosses, this one also clears the remaining enemies on death.
            Level.destroyEnemies();
            Level.DropInstance.drawDropBigBoss(transform.position);
            Level.BigBossKilled(gameObject, 10);
            HpSliderGO.SetActive(false);
            Destroy(gameObject);
        }
    }

    public IEnumerator Bullet1Shot()
    {
        // Five rounds: each waits 0.4 s, then fires from one transform at a time, waiting 0.4 s
        // after each shot. Unity stops these coroutines when the boss is destroyed.
        for (int ctr = 0; ctr < 5; ctr++)
        {
            yield return new WaitForSeconds(0.4f);
            foreach (Transform pos in Bullet1Positions)
            {
                Instantiate(Bullet1, pos.position, pos.rotation);
                yield return new WaitForSeconds(0.4f);
            }
        }
    }

    public override void hit(int damage, Vector2 pos)
    {
        HP -= damage;
        HpSlider.value = HP;
        Instantiate(HitParticle, pos, Quaternion.identity);
    }

    Quaternion lookForward(Vector2 pos)
    {
        Vector2 dir = (pos - (Vector2)transform.position).normalized;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        return new Quaternion { eulerAngles = new Vector3(0, 0, angle - 90) };
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            cPlayer.instance.hit(999999);
        }
    }
}
