/*
 * Drives one enemy: it picks a point to head for, turns toward it, walks with a CharacterMotor,
 * and strikes when the player's gun is within reach. OnEnable resets state, registers with the
 * WaveManager and loads damage, range and speed from GameManager by the enemy's type. Each Update
 * first runs AIState to choose PositionTarget, then steers, moves and times attacks. MeleeDamage
 * sends a "Hit" message carrying a DamagePack to the struck object and pushes its Rigidbody. A
 * nonzero delayTimeAttack delays the first strike through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Heroes.ECMExt;
using UnityEngine;

public class Enemy : DamageManager
{
    public Transform Target;
    public Vector3 PositionTarget;
    public string TargetTag = "Player";
    public float Speed = 5;

    public AItype AItypes;

    /// <summary>
    /// Half-width of the square around the current position where random points are picked; x and z
    /// are each drawn from Range(-reconLangth, reconLangth), and y is unchanged.
    /// </summary>
    public int reconLangth = 300;


    /// <summary>
    /// Frame countdown for the Recond mode. It starts at 0, so the first Update in that mode picks
    /// a new point at once.
    /// </summary>
    private int AITime;

    //for attack
    public float AttackDistance = 20;
    /// <summary>
    /// Time of the last strike check. OnEnable sets it, so the first strike comes at least
    /// AttackTime seconds after the enemy is enabled.
    /// </summary>
    private float Attacktimetemp;
    public float AttackTime = 1;
    public int AttackDamage = 2;

    /// <summary>
    /// Position at the end of the previous Update. Movement under 0.1 since then counts as being
    /// blocked.
    /// </summary>
    private Vector3 lastPos;

    /// <summary>
    /// Distance to PositionTarget, taken before its height is flattened.
    /// </summary>
    public float distance;

    public bool IsMoving = false;

    CharacterMotor _Motor;

    /// <summary>
    /// Zero means the Attack trigger fires and strikes land at once. Any other value uses the
    /// Attack bool and delays the first strike by this many seconds.
    /// </summary>
    public float delayTimeAttack;

    public Transform viewT1;
    public Transform viewT2;
    public LayerMask targetMask;
    private bool isFirstAttack = true;

    /// <summary>
    /// Instance id of the last object struck and its Rigidbody, so that repeated hits on the same
    /// object skip GetComponent.
    /// </summary>
    private int curHitObjId;
    private Rigidbody curHitRig;

    private const string msgHit = "Hit";
    private const string animVelocity = "Velocity";
    private const string animAttack = "Attack";

    private bool isAnimMove;
    private bool isAnimAttack;

    /// <summary>
    /// Runs on every enable, not only the first, so per-life state such as isFirstAttack, the
    /// attack timer and the animation latch is reset here.
    /// </summary>
    void OnEnable()
    {
        WaveManager.OnNewSpawn(this);

        Init();
        InitEnemy();

        Attacktimetemp = Time.time;
        // This random starting point is replaced below whenever a GunController exists.
        PositionTarget = transform.position + new Vector3(EvroviaUtils.Range(-reconLangth, reconLangth), 0, EvroviaUtils.Range(-reconLangth, reconLangth));

        // The chase target is the object holding the GunController, found by scene search.
        GunController gunTemp = FindObjectOfType<GunController>();
        if (gunTemp)
            Target = gunTemp.gameObject.transform;

        if (Target)
            PositionTarget = Target.transform.position;

        if (_Motor == null)
            _Motor = GetComponent<CharacterMotor>();

        isAnimMove = false;
    }

    /// <summary>
    /// Stats come from GameManager's table, so they override the inspector values for AttackDamage,
    /// AttackDistance and Speed.
    /// </summary>
    void InitEnemy()
    {
        isFirstAttack = true;
        EnemyData data = GameManager.GetData(type);

        AttackDamage = data.damage;
        AttackDistance = data.attackRange;
        Speed = data.speed;
    }

    void RandomDir()
    {
        PositionTarget = transform.position + new Vector3(EvroviaUtils.Range(-reconLangth,
            reconLangth), 0, EvroviaUtils.Range(-reconLangth, reconLangth));
    }

    /// <summary>
    /// Recond waits its frame countdown, then picks either the target's position or a random nearby
    /// point, and waits another Range(50, 300) frames. Attacker follows the target every frame and
    /// falls back to Recond if the target is gone.
    /// </summary>
    void AIState()
    {
        switch (AItypes)
        {
            case AItype.Recond:
                AITime--;

                if (AITime <= 0)
                {
                    if (!Target)
                        RandomDir();
                    else
                    {
                        // With a target, a roll from Range(0, 10) above 5 heads for the target;
                        // any other roll wanders.
                        if (EvroviaUtils.Range(0, 10) > 5)
                            PositionTarget = Target.transform.position;
                        else
                            RandomDir();
                    }
                    AITime = EvroviaUtils.Range(50, 300);
                }
                break;
            case AItype.Attacker:
                if (!Target)
                    AItypes = AItype.Recond;
                else
                    PositionTarget = Target.transform.position;
                break;
        }
    }

    /// <summary>
    /// Finds colliders on targetMask within AttackDistance, where GetLastOverlapSphereCount gives
    /// how many buffer entries are valid. Only the first non-null collider is examined: the break
    /// ends the loop whether or not it passed the cone test.
    /// </summary>
    void MeleeDamage()
    {
        var position = transform.position;

        Collider[] sphereCheck = EvroviaUtils.OverlapSphere(position, AttackDistance, targetMask);
        var hitCount = EvroviaUtils.GetLastOverlapSphereCount();

        for (int i = 0; i < hitCount; i++)
        {
            Collider hit = sphereCheck[i];
            if (!hit)
                continue;

            var targetDir = (hit.transform.position - transform.position).normalized;
            var angle = Vector3.Dot(targetDir, transform.forward);
            // A dot product of 0.5 or more means the target lies within 60 degrees of facing (cos
            // 60° = 0.5). A target straight to the side gives 0 and is skipped. Height is part of
            // targetDir, so a target far above or below also scores lower.
            if (angle >= 0.5f)
            {
                DamagePack dmgP = new DamagePack();
                dmgP.Damage = AttackDamage;
                dmgP.direction = transform.forward;
                dmgP.normal = transform.forward;
                // Delivered by instance id to whatever listens for "Hit" on that object.
                GameObjMsgUtils.SendMsg(hit.gameObject.GetInstanceID(), msgHit, dmgP);

                //optimize: cache rigidbody
                Rigidbody targetBody = hit.gameObject.GetInstanceID() == curHitObjId ?
                                        curHitRig : hit.GetComponent<Rigidbody>();
                if (targetBody != null)
                    targetBody.AddForce(transform.forward * 500);
                // The cache is refreshed even when no Rigidbody was found, so a null is reused for
                // that object.
                curHitRig = targetBody;
                curHitObjId = hit.gameObject.GetInstanceID();
            }
            break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared every frame; only the walking branch sets it again.
        IsMoving = false;

        AIState();

        //look at Position Target
        var mDis = Vector3.Distance(transform.position, lastPos);
        //check distance, before flattening, as the strike measures it
        distance = Vector3.Distance(PositionTarget, transform.position);
        // Flattening the height makes LookRotation turn only around the vertical axis.
        PositionTarget.y = transform.position.y;

        Quaternion rotation = Quaternion.LookRotation(PositionTarget - transform.position);
        // Turns a fraction of deltaTime × 20 toward the goal each frame. At 60 fps that is about a
        // third of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 20f);

        //__follow target__
        if (AnimationModel != null && !isAnimMove && distance > AttackDistance)
        {
            isAnimMove = true;
            isAnimAttack = false;

            if (!isDead && isHasAnimVelo)
                AnimationModel.SetFloat(animVelocity, 1f);
        }

        // While dead, motor input is zeroed so the body stops.
        if (distance > AttackDistance)
        {
            if (!isDead)
            {
                _Motor.inputMoveDirection = transform.forward * Speed;
                IsMoving = true;
            }
            else
                _Motor.inputMoveDirection = Vector3.zero;
        }

        //__attack__
        if ((distance <= AttackDistance || mDis < 0.1f) && Target
            && Vector3.Distance(Target.transform.position, transform.position) <= AttackDistance)
        {
            // Zeroing here overrides the walk input set above. An enemy blocked on its way to a
            // far point still stops and fights if the real target is within AttackDistance.
            _Motor.inputMoveDirection = Vector3.zero;

            if (delayTimeAttack == 0f)
            {
                if (AnimationModel != null && !isAnimAttack)
                {
                    isAnimAttack = true;
                    isAnimMove = false;
                    AnimationModel.SetTrigger(animAttack);
                }
            }
            else
            {
                if (AnimationModel != null && !AnimationModel.GetBool(animAttack))
                    AnimationModel.SetBool(animAttack, true);
            }

            // Allows one strike per AttackTime. With AttackTime 1 and the timer set at t = 10, the
            // next strike is due at t ≥ 11.
            if (Time.time >= Attacktimetemp + AttackTime)
            {
                if (delayTimeAttack == 0f)
                {
                    if (!isDead)
                        MeleeDamage();
                }
                else
                {
                    // Only the first strike of a life goes through the delay coroutine; later
                    // strikes apply at once.
                    if (isFirstAttack)
                        StartCoroutine(IEDelayAttack());
                    else
                    {
                        if (!isDead)
                            MeleeDamage();
                    }
                }

                // The timer restarts even when no damage was dealt, for example while dead.
                Attacktimetemp = Time.time;
            }
        }

        lastPos = transform.position;

        //fix enemy falling
        if (transform.position.y < 0)
        {
            var pos = transform.position;
            pos.y = 0.1f;
            transform.position = pos;
        }
    }

    /// <summary>
    /// Waits delayTimeAttack in scaled time and marks the first strike done. It deals damage only
    /// if the enemy is still alive after the wait.
    /// </summary>
    IEnumerator IEDelayAttack()
    {
        yield return new WaitForSeconds(delayTimeAttack);
        isFirstAttack = false;
        if (!isDead)
            MeleeDamage();
    }
}
