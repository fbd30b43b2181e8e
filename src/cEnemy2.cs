/*
 * A formation enemy driven by a four-state machine in Update. It starts in startFly, follows its
 * positions waypoints, then settles Idle at StayPos shifted by Level.inclination. startAttack
 * switches it to Attack, may chain nearby idle enemies into the same attack, and spawns an
 * animation object whose motion it copies; once that stops, it moves by its attack style.
 * EndAttack returns it to Fly, back toward its slot, unless fewer than three enemies remain, in
 * which case it attacks again at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class cEnemy2 : cEnemy
{
    
    public float FlySpeed = 5.0f;
    public GameObject EnemyBullet;
    [System.Serializable]
    public class AttackStyle
    {
        public GameObject AttackAnimation;
        public enum Style
        {
            Classic, Down
        }
        public Style style;
    }
    public AttackStyle[] AttackStyles;

    private GameObject AttackAnimationInstance;
    private Animation AttackAnimationInstanceComponent;

    private AttackStyle.Style AttackStyleEnum;

    private Vector2 StartAttackPos;
    private Vector2 velocity = Vector2.zero;
    /// <summary>
    /// Signed sideways travel of the Classic zig-zag; the sign picks the direction, and the small
    /// non-zero reset values keep the sign correct just after each flip.
    /// </summary>
    private float ClassicAttack = 0.01f;
    [HideInInspector]
    public Vector2 StayPos;
    [HideInInspector]
    public Vector2[] positions;
    public float RotationT;
    public float FlyToPointSpeed;
    /// <summary>
    /// Remaining distance at which a waypoint counts as reached and the next one is taken.
    /// </summary>
    public float FlyToPointDistance;
    private int flyingPoint;
    public bool flyingToPoint = true;

    public enum State
    {
        Fly, Idle, Attack, startFly
    };

    [HideInInspector]
    public State AccualState;

    // Use this for initialization
    public override void Start()
    {
        if (flyingToPoint)
        {
            AccualState = State.startFly;
        }
        else
        {
            AccualState = State.Idle;
        }
        initializeSprites();
    }

    // Update is called once per frame
    protected void Update()
    {
        if (HP < 1)
        {
            DIE();
        }

        if (AccualState == State.Fly)
        {
            fly();
        }
        else if (AccualState == State.startFly)
        {
            flyStart();
        }
        else if (AccualState == State.Attack)
        {
            Attack();
        }
        else if (AccualState == State.Idle)
        {
            transform.position = new Vector3(StayPos.x + Level.inclination, StayPos.y, 0);
            if (transform.rotation.z != 0)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.identity, RotationT * Time.deltaTime);
            }
        }
        hitCalculate();
        // Moving enemies are pushed to z = -2, while Idle ones keep the z = 0 set in the Idle
        // branch.
        if(AccualState != State.Idle)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -2);
        }
    }

    /// <summary>
    /// Kill path: score and drop only when allowed, removal from the level, explosion, statistic,
    /// and cleanup of any attack animation object, which lives separately from this enemy.
    /// </summary>
    public void DIE()
    {
        if (AddScore)
        {
            cGameController.AddScore(Score);
        }
        Level.remove(this);
        if (MakeDrop)
        {
            Level.DropInstance.drawDrop(transform.position);
        }
        
        Instantiate(Explosion, transform.position, Quaternion.identity);
        cGameController.StatisticKilledEnemiesAdd();
        if (AttackAnimationInstance != null)
        {
            Destroy(AttackAnimationInstance);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Leaving the play area unkilled gives no score, explosion or drop, and clears the level's
    /// perfect flag.
    /// </summary>
    public void Destroy()
    {
        Level.sPerfect = false;
        Level.remove(this);
        Destroy(gameObject);
    }

    public virtual void shoot()
    {
        Instantiate(EnemyBullet, new Vector3(transform.position.x, transform.position.y - 0.25f, 0), Quaternion.identity);

    }

    public void Attack()
    {

        // While the animation plays, its object's position acts as an offset from the attack's
        // start point, and its rotation is copied directly.
        if (AttackAnimationInstanceComponent != null && AttackAnimationInstanceComponent.isPlaying)
        {
            transform.position = StartAttackPos + (Vector2)AttackAnimationInstance.transform.position;
            transform.rotation = AttackAnimationInstance.transform.rotation;
        }
        else
        {
            switch (AttackStyleEnum)
            {
                case AttackStyle.Style.Classic:
                    {
                        if (transform.rotation.z != 180)
                        {
                            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 180), 2 * Time.deltaTime);
                        }
                        transform.position += Vector3.down * FlySpeed / 2.2f * Time.deltaTime;
                        // Each frame the enemy moves down at FlySpeed/2.2 and sideways by
                        // FlySpeed*dt/2; at FlySpeed 5 and 60 fps that is about 0.042 units, so a
                        // 3-unit sweep takes about 72 frames before it flips.
                        float trans = FlySpeed * Time.deltaTime / 2;
                        if (ClassicAttack >= 0)
                        {
                            transform.position += Vector3.right * trans;
                            ClassicAttack += trans;
                            if (ClassicAttack > 3)
                            {
                                ClassicAttack = -0.01f;
                            }
                        }
                        else
                        {
                            transform.position += Vector3.left * trans;
                            ClassicAttack -= trans;
                            if (ClassicAttack < -3)
                            {
                                ClassicAttack = 0.01f;
                            }
                        }
                    }
                    break;
                case AttackStyle.Style.Down:
                    {
                        if (transform.rotation.z != 180)
                        {
                            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 180), 2 * Time.deltaTime);
                        }
                        transform.position += Vector3.down * FlySpeed * Time.deltaTime;
                    }
                    break;
            }
        }

    }

    public void EndAttack()
    {
        Destroy(AttackAnimationInstance);
        AttackAnimationInstanceComponent = null;
        AccualState = State.Fly;
        // With fewer than three enemies left, the survivor goes straight into a Classic attack
        // instead of returning to its slot.
        if (Level.Enemies.Count < 3)
        {
            AccualState = State.Attack;
            AttackStyleEnum = AttackStyle.Style.Classic;
        }
    }

    /// <summary>
    /// Count is how many more enemies may join the chain; each call passes Count - 1 to the nearest
    /// candidate, so Count 2 gives up to three attackers.
    /// </summary>
    public void startAttack(int Count, int styleToSet = -1)
    {
        // Setting Attack first keeps this enemy, and every enemy already chained, out of the
        // candidate lists, since only Idle enemies qualify.
        AccualState = State.Attack;
        List<cEnemy2> WaiterForAttack = new List<cEnemy2>();
        // Rolls 0 to 3 (four in five) recruit from the same row and roll 4 from other rows; either
        // way, only Idle enemies within 4 units qualify.
        int roll = Random.Range(0, 5);
        foreach (cEnemy2 WaiterC in Level.Enemies)
        {
            if(roll <= 3)
            {
                if (WaiterC.AccualState == State.Idle && WaiterC.StayPos.y == StayPos.y && Vector2.Distance(StayPos, WaiterC.StayPos) < 4)
                {
                    WaiterForAttack.Add(WaiterC);
                }
            }
            else
            {
                if (WaiterC.AccualState == State.Idle && WaiterC.StayPos.y != StayPos.y && Vector2.Distance(StayPos, WaiterC.StayPos) < 4)
                {
                    WaiterForAttack.Add(WaiterC);
                }
            }
        }

        // Bubble sort by distance from this slot, leaving the nearest candidate at index 0.
        bool needSort = true;
        while (needSort)
        {
            needSort = false;

            for (int i = 0; i < WaiterForAttack.Count - 1; i++)
            {
                if (Vector2.Distance(StayPos, WaiterForAttack[i].StayPos) > Vector2.Distance(StayPos, WaiterForAttack[i + 1].StayPos))
                {
                    cEnemy2 goHigher = WaiterForAttack[i];
                    WaiterForAttack[i] = WaiterForAttack[i + 1];
                    WaiterForAttack[i + 1] = goHigher;
                    needSort = true;

                }
            }
        }

        if (styleToSet == -1)
        {
            // The style is chosen once at the head of the chain and passed down, so all chained
            // enemies share it.
            styleToSet = Random.Range(0, AttackStyles.Length);
        }

        if (Count > 0 && WaiterForAttack.Count > 0)
        {
            WaiterForAttack[0].startAttack(Count - 1, styleToSet);
        }

        AttackAnimationInstance = Instantiate(AttackStyles[styleToSet].AttackAnimation);
        AttackAnimationInstanceComponent = AttackAnimationInstance.GetComponent<Animation>();
        AttackStyleEnum = AttackStyles[styleToSet].style;
        // Recorded so the animation's offsets in Attack are applied relative to where the attack
        // began.
        StartAttackPos = transform.position;
    }


    protected void flyStart()
    {
        if (flyingPoint < positions.Length)
        {
            pointSetManage(positions[flyingPoint]);
            float lenForward = Vector2.Distance(transform.position, positions[flyingPoint]);
            float LenPerFrame = FlyToPointSpeed * Time.deltaTime;
            if (lenForward <= LenPerFrame)
            {
                flyingPoint++;
            }
            else
            {
                // Within one unit the enemy steers straight at the waypoint; farther out it moves
                // along its facing, which pointSetManage turns gradually, giving curved paths.
                if (lenForward <= 1.0f)
                {
                    Vector2 dir = (positions[flyingPoint] - (Vector2)transform.position).normalized;
                    transform.position += (Vector3)(dir * LenPerFrame);
                    lenForward -= LenPerFrame;
                }
                else
                {
                    transform.position += transform.up * LenPerFrame;
                    lenForward -= LenPerFrame;
                }

                // lenForward now estimates the remaining distance; for example, 3 units away with
                // a 0.2 step and FlyToPointDistance 2.9 leaves 2.8, so the next waypoint is taken
                // now.
                if (lenForward <= FlyToPointDistance)
                {
                    flyingPoint++;
                }
            }
        }
        else
        {
            Vector2 target = new Vector2(StayPos.x + Level.inclination, StayPos.y);
            transform.position = Vector2.MoveTowards(transform.position, target, FlyToPointSpeed * Time.deltaTime);
            pointSetManage(target);
            if (Vector2.Distance(transform.position, target) < 0.05f)
            {
                // This snaps to StayPos without the inclination offset; the Idle branch re-applies
                // the offset on the next frame.
                transform.position = StayPos;
                AccualState = State.Idle;
                Level.sPerfect = false;
            }
        }
    }

    protected void fly()
    {
        Vector2 target = new Vector2(StayPos.x + Level.inclination, StayPos.y);
        transform.position = Vector2.MoveTowards(transform.position, target, FlySpeed * Time.deltaTime);
        pointSetManage(target);
        if (Vector2.Distance(transform.position, target) < 0.05f)
        {
            transform.position = StayPos;
            AccualState = State.Idle;
        }
    }

    protected void pointSetManage(Vector2 target)
    {
        var dir = (target - (Vector2)transform.position).normalized;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        Quaternion rotation = new Quaternion();
        
        // Subtracting 90 makes local up face the target, and RotateTowards limits the turn to
        // RotationT degrees per second.
        rotation.eulerAngles = new Vector3(0, 0, angle - 90);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, RotationT * Time.deltaTime);
    }
}
