/*
 * Boss that fires Bullet1 volleys from a set of placed transforms on a fixed interval. Start and
 * hit drive the shared boss health slider, and death runs the same score, drop and slider cleanup
 * steps as cBigBoss1.
 */
using UnityEngine;

public class cBigBoss2 : cEnemy {
    float Timer;
    GameObject player;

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

        // Leftover time is kept, so volleys come once per Bullet1Timer seconds, with at most one
        // per frame.
        if (Timer >= Bullet1Timer)
        {
            Timer -= Bullet1Timer;
			Bullet1Shot();
        }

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
	
    public void Bullet1Shot()
    {
		// Each spawn copies its transform's position and rotation, so the spread is set by
		// arranging those transforms; an empty array fires nothing.
		foreach(Transform pos in Bullet1Positions){
			Instantiate(Bullet1, pos.position, pos.rotation);
		}
    }
}
