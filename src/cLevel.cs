/*
 * Runs one wave of enemies. Delay seconds after Start it spawns every LevelStart group, plus
 * x-mirrored copies of groups flagged mirror, and any bosses, and it scales their HP by
 * LevelModulo. After that, on each frame while enemies remain and this is not a bonus level, it
 * swings the shared inclination value and rolls random shots, group attacks and solo attacks.
 * Enemies leave through remove and bosses through BossKilled or BigBossKilled; once both lists are
 * empty, LoadNextLevel records statistics and destroys the level. OnDestroy then asks
 * cLevelsController to schedule the next level, unless a meteor storm is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class cLevel : MonoBehaviour {

    [Header("Name")]
    public string LevelName = "SpaceInvade";

    public float Delay = 3;

    [HideInInspector]
    public float inclination;
    [Header("inclination")]
    public float inclinationSpeed = 5;
    public float inclinationMAX = 1;

    [Header("Level Enemies")]
    public cLevelStart[] LevelStart;
    [HideInInspector]
    public List<cEnemy2> Enemies;



    [System.Serializable]
    public class cLevelStart {
        [Header("Settegins")]

        public int Count;

        public GameObject Enemy;
        public float Angle;
        public bool mirrorAngle;

        [Header("Stay Position")]
        public Vector2 EnemyPos;
        public Vector2 EnemyPosOffset;

        [Header("Fly Positions")]
        public Vector2[] positions;

        [Header("Resp Positions")]
        public Vector2 EnemyResp;
        public Vector2 EnemyRespOffset;
        public bool mirror = true;

    }

    /// <summary>
    /// Each enemy and boss gets a drop at its position, has its own drop and score suppressed, and
    /// has its HP set to 0. The lists themselves are not edited here.
    /// </summary>
    public void moneyBomb(cDrop drop) {
        drop.Start();
        if(Enemies != null)
        foreach (cEnemy2 enemy in Enemies) {
            drop.drawDrop(enemy.transform.position);
            enemy.DontDrop();
            enemy.DontScore();
            enemy.HP = 0;
        }
        // BossInstance is only created in respawn, so it is null during the first Delay seconds.
        if (BossInstance != null) {
            foreach (GameObject boss in BossInstance) {
                drop.drawDrop(boss.transform.position);
                cEnemy script = boss.GetComponent<cEnemy>();
                script.DontDrop();
                script.DontScore();
                script.HP = 0;
            }
        }
    }



    private float Timer;
    [Header("Level Hard")]
    public float ShootFequrency;
    [Range(0, 100)]
    public float ShootPercent;

    [Range(0, 10)]
    [Header("Level Attack")]
    public float AttackFrequencyTogetherAbout10s;
    private float AttackTime;
    private float AttackTimer;
    public int AttackCountMax;
    public int AttackCountMin;

    private float TimerAttackSolo;
    [Range(0, 100)]
    public float AttackSoloPercent;

    [Header("Boss")]
    public List<Bosses> Boss;
    private List<GameObject> BossInstance;
    [Header("Other")]
    public cDrop DropInstance;
    [HideInInspector]
    public bool sPerfect = true;
    public bool ShowShopAtStart;

    [System.Serializable]
    public class Bosses {
        public GameObject Boss;
        public Vector2 BossPos;
    }

    public bool BonusLevel;

    [HideInInspector]
    public int LevelModulo;
    /// <summary>
    /// calculateLevel runs at once, while spawning waits Delay seconds, so difficulty is raised
    /// before any enemy exists. Because the second argument is a float, the first AttackTime is a
    /// float between 1 and the frequency.
    /// </summary>
    private void Start() {

        DropInstance.Start();
        Invoke("respawn", Delay);
        calculateLevel();
        AttackTime = Random.Range(1, AttackFrequencyTogetherAbout10s);
    }

    /// <summary>
    /// LevelModulo is the loop count that cLevelsController writes onto the prefab. For example,
    /// LevelModulo 2 adds 2 to AttackCountMin, 3 to AttackCountMax, 18 to AttackSoloPercent, 40 to
    /// ShootPercent and 4 to maxOneTimeShoots. At 0 the inspector values stay as they are.
    /// </summary>
    private void calculateLevel() {
        if (LevelModulo == 0) {
            return;
        }
        AttackCountMin += LevelModulo;
        AttackCountMax += LevelModulo + 1;
        AttackSoloPercent += 9 * LevelModulo;
        ShootPercent += 20 * LevelModulo;
        maxOneTimeShoots += LevelModulo*2;
    }

    /// <summary>
    /// A null enemy only re-checks the end condition. BossInstance must already exist, which holds
    /// once respawn has run.
    /// </summary>
    public void remove(cEnemy2 enemy) {
        if (enemy != null) {
            Enemies.Remove(enemy);
        }
        if (Enemies.Count == 0 && BossInstance.Count == 0 && !loaded) {
            LoadNextLevel();
        }
    }

    /// <summary>
    /// A big boss kill always loses the perfect bonus, and the next level loads after delay
    /// seconds.
    /// </summary>
    public void BigBossKilled(GameObject boss, float delay) {
        sPerfect = false;
        BossInstance.Remove(boss);
        // This load does not wait for the remaining enemies.
        Invoke("LoadNextLevel", delay);
    }

    /// <summary>
    /// Set only in OnDestroy; it keeps Clear, remove and LoadNextLevel from finishing a level
    /// twice.
    /// </summary>
    private bool loaded;
    private void LoadNextLevel() {
        if (loaded) {
            return;
        }
        // In this code only BigBossKilled clears sPerfect.
        if (sPerfect) {
            cGameController.sPerfect();
        }
        cGameController.StatisticCompleteLevelsAdd();
        Destroy(gameObject);
    }

    public void destroyEnemies() {
        if (Enemies != null) {
            // The loop runs over a copy, so Enemies may change while enemies are being hit.
            foreach (cEnemy2 item in new List<cEnemy2>(Enemies)) {
                item.hit(999999);
            }
        }
    }
    /// <summary>
    /// Unlike LoadNextLevel, this skips the perfect bonus but still counts the level as complete.
    /// Destroying the level object triggers OnDestroy.
    /// </summary>
    public void Clear() {
        if (loaded) {
            return;
        }
        if (Enemies != null) {
            foreach (cEnemy2 item in new List<cEnemy2>(Enemies)) {
                Destroy(item.gameObject);
            }
        }
        if (BossInstance != null) {
            foreach (GameObject item in new List<GameObject>(BossInstance)) {
                Destroy(item.gameObject);
            }
        }
        cGameController.StatisticCompleteLevelsAdd();
        Destroy(gameObject);
    }

    public void BossKilled(GameObject boss) {
        BossInstance.Remove(boss);
    }

    private void Update() {
        // While Enemies is empty, for example before respawn or with only bosses left, all timers
        // freeze.
        if (Enemies.Count > 0 && !BonusLevel) {
            inclinationF();
            shooter();
            Attack();
            AttackSolo();
        }
    }

    /// <summary>
    /// Two passes: the first spawns every group as configured, the second repeats only the mirror
    /// groups with x negated. Path, stay position and Level are written to the prefab's cEnemy2
    /// before Instantiate, so each clone starts with the values current at that moment.
    /// </summary>
    private void respawn() {
        BossInstance = new List<GameObject>();
        foreach (cLevelStart EnemyList in LevelStart) {
            Vector2 spawnPosition = EnemyList.EnemyResp;
            Vector2 stayPosition = EnemyList.EnemyPos;
            for (int i = 0; i < EnemyList.Count; i++) {
                cEnemy2 enemy = EnemyList.Enemy.GetComponent<cEnemy2>();
                enemy.positions = EnemyList.positions;
                enemy.StayPos = stayPosition;
                enemy.Level = this;
                GameObject spawned = Instantiate(EnemyList.Enemy, spawnPosition, Quaternion.Euler(0, 0, EnemyList.Angle));
                Enemies.Add(spawned.GetComponent<cEnemy2>());
                spawnPosition += EnemyList.EnemyRespOffset;
                stayPosition += EnemyList.EnemyPosOffset;
            }
        }
        foreach (cLevelStart EnemyList in LevelStart) {
            if (!EnemyList.mirror) {
                continue;
            }
            Vector2 spawnPosition = EnemyList.EnemyResp;
            Vector2 stayPosition = EnemyList.EnemyPos;
            stayPosition.x *= -1;
            spawnPosition.x *= -1;

            float angle = EnemyList.Angle;
            if (EnemyList.mirrorAngle) {
                angle *= -1;
            }
            // A new array is built so that negating x leaves the first pass's path untouched.
            Vector2[] Positions = new Vector2[EnemyList.positions.Length];

            for (int i = 0; i < EnemyList.positions.Length; i++) {
                Positions[i] = EnemyList.positions[i];
                Positions[i].x *= -1;
            }
            for (int i = 0; i < EnemyList.Count; i++) {
                cEnemy2 enemy = EnemyList.Enemy.GetComponent<cEnemy2>();
                enemy.positions = Positions;
                enemy.StayPos = stayPosition;
                enemy.Level = this;
                GameObject spawned = Instantiate(EnemyList.Enemy, spawnPosition, Quaternion.Euler(0, 0, angle));
                Enemies.Add(spawned.GetComponent<cEnemy2>());
                // The offsets are mirrored as well: an EnemyRespOffset of (1,0) steps the mirrored
                // copies by (-1,0).
                Vector2 ResOffset = EnemyList.EnemyRespOffset;
                Vector2 PosOffset = EnemyList.EnemyPosOffset;
                ResOffset.x *= -1;
                PosOffset.x *= -1;
                spawnPosition += ResOffset;
                stayPosition += PosOffset;
            }
        }

        if (Boss != null && Boss.Count != 0) {
            for (int i = 0; i < Boss.Count; i++) {
                GameObject tempBoss = Instantiate(Boss[i].Boss, Boss[i].BossPos, Quaternion.identity);
                tempBoss.GetComponent<cEnemy>().Level = this;
                if (LevelModulo > 0) {
                    cEnemy boss = tempBoss.GetComponent<cEnemy>();
                    // Boss HP grows by half per loop. For example, 100 HP with LevelModulo 2
                    // becomes 100 + 100 = 200.
                    boss.HP += (int)(boss.HP * .5f * LevelModulo);
                }
                BossInstance.Add(tempBoss);
            }
        }

        if (LevelModulo > 0) {
            foreach (cEnemy2 item in Enemies) {
                // Every enemy from both passes ends with HP × (LevelModulo + 1). For example, 10
                // HP at loop 2 becomes 30.
                item.HP += item.HP * LevelModulo;
            }
        }
    }

    /// <summary>
    /// Once AttackTimer reaches AttackTime + frequency, one random enemy is picked. It starts an
    /// attack only if idle, with a count from AttackCountMin up to AttackCountMax - 1 (the integer
    /// Range excludes the top). The timer resets either way. The next AttackTime is drawn between f
    /// and 2f, so with f = 3 the next wait is 6 to 9 seconds.
    /// </summary>
    private void Attack() {

        if (Enemies.Count < 3) {
            // Below three enemies, the gaps after the next attack shrink to 0.02–0.03 seconds.
            AttackFrequencyTogetherAbout10s = 0.01f;
        }

        if (AttackFrequencyTogetherAbout10s != 0 && AttackTimer >= AttackTime + AttackFrequencyTogetherAbout10s) {
            int AttackCount = Random.Range(AttackCountMin, AttackCountMax);

            cEnemy2 Attaker = Enemies[Random.Range(0, Enemies.Count)];
            if (Attaker.AccualState == cEnemy2.State.Idle) {
                Attaker.startAttack(AttackCount);
            }
            AttackTimer = 0;
            AttackTime = Random.Range(AttackFrequencyTogetherAbout10s, AttackFrequencyTogetherAbout10s * 2);
        }
        AttackTimer += Time.deltaTime;
    }
    private void AttackSolo() {

        // Subtracting the period instead of zeroing the timer keeps the leftover time.
        if (TimerAttackSolo >= ShootFequrency + ShootFequrency) {
            TimerAttackSolo -= ShootFequrency + ShootFequrency;
            float random = Random.Range(1f, 100f);
            if (random < AttackSoloPercent) {
                int NrEnemy = Random.Range(0, Enemies.Count);
                cEnemy2 Attaker = Enemies[NrEnemy];
                if (Attaker.AccualState == cEnemy2.State.Idle) {
                    Attaker.startAttack(0);
                }
            }
        }
        TimerAttackSolo += Time.deltaTime;
    }

    /// <summary>
    /// One roll per ShootFequrency. If the roll is under ShootPercent, up to min(ceil(Count/2),
    /// maxOneTimeShoots) shots follow, and shot k needs the roll to be under ShootPercent/k.
    /// Example: ShootPercent 60, roll 25, 10 enemies, max 3 gives thresholds 60, 30 and 20, so two
    /// shots. Shooters are chosen at random, so the same enemy can fire twice.
    /// </summary>
    private void shooter() {

        if (Timer >= ShootFequrency ) {

            Timer -= ShootFequrency;
            float random = Random.Range(1f, 100f);
            if (random < ShootPercent) {
                int moreOne = 1;
                for (int i = 0; i < Enemies.Count; i += 2) {
                    if (i/2 >= maxOneTimeShoots) {
                        break;
                    }
                    if (random < ShootPercent / moreOne++) {
                        Enemies[Random.Range(0, Enemies.Count)].shoot();
                    }
                }
            }
        }
        Timer += Time.deltaTime;
    }

    public int maxOneTimeShoots = 1;

    /// <summary>
    /// inclination moves toward inclinationMAX at inclinationSpeed × |inclinationMAX| per second
    /// and is clamped to ±1. Within 0.01 of the target, the sign flips. With speed 5 and max 1, it
    /// goes from 0 to 1 in 0.2 seconds and then turns back.
    /// </summary>
    private void inclinationF() {
        inclination += inclinationSpeed * Time.deltaTime * inclinationMAX;
        inclination = Mathf.Clamp(inclination, -1, 1);

        if (Mathf.Abs(inclinationMAX - inclination) < 0.01) {
            inclinationMAX *= -1;
        }
    }

    /// <summary>
    /// During Meteorstrom, Clear's deferred destroy runs after AccualPlayMeteors is set, so no
    /// level is scheduled here. EndMeteorstrom schedules the next level instead.
    /// </summary>
    private void OnDestroy() {
        if (!loaded && cLevelsController.instance != null && cLevelsController.instance.AccualPlayMeteors == null) {
            loaded = true;
            cLevelsController.instance.respLevelTime(Delay);
        }
    }
}
