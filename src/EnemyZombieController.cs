/*
 * Runs one zombie as a four-state machine (patrol, chase, attack, and a leap state named PREPARED)
 * that Update evaluates every frame. The NavMeshAgent moves the zombie in every state except the
 * leap. During the leap a CharacterController is enabled, moved by hand with its own gravity, then
 * disabled again. EnemyZombieAnimator turns the state into animations, and EnemyZombieAttack
 * applies damage after an attack starts. Animator clip names are read each frame to freeze the
 * agent while an attack or hit reaction plays. A trigger volume lets the player finish off a
 * weakened zombie.
 */
using StarterAssets;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public enum EnemyZombieState
{
    PATROL,
    CHASE,
    ATTACK,
    PREPARED
}

public class EnemyZombieController : MonoBehaviour
{
    private EnemyZombieAnimator enemyAnimator;
    private NavMeshAgent meshAgent;
    private EnemyZombieState enemyState;
    /// <summary>
    /// Holds the starting chaseDistance, so Chase and Jump can restore chaseDistance when it
    /// differs.
    /// </summary>
    private float currentChaseDistances;
    public float patrolTimer;
    private float attackTimer;
    private Transform target;
    public AudioSource Scream;
    public bool Screamed;
    public EnemyZombieAttack EnemyZombieAttackSC;

    public float WalkSpeed = 2.5f;
    public float RunSpeed = 8f;
    public float chaseDistance = 7f;
    public float jumpDistance = 3f;
    public float attackDistance = 1.8f;
    public float chaseAfterAttackDistance = 2f;
    public float patrolRadiusMin = 20f, patrolRadiusMax = 60f;
    public float patrolForThisTime = 15f;
    public float waitBeforeAttack = 2f;

    public Animator ZombieAnimations;
    private AnimatorClipInfo[] m_CurrentClipInfo;
    private float Gravity = 14.0f;
    private float JumpForce = 15;
    private float VerticalVelocity;
    private bool JumpRecently = false;
    /// <summary>
    /// Read by EnemyZombieAnimator.Attack. BiteAgain clears it after a random wait.
    /// </summary>
    public bool BiteRecently = false;

    private EnemyZombie EnemyZombie;
    private CharacterController CharacterController;
    private bool executed;
    public GameObject Kill;

    private void Awake()
    {
        CharacterController = GetComponent<CharacterController>();        
        enemyAnimator = GetComponent<EnemyZombieAnimator>();
        meshAgent = GetComponent<NavMeshAgent>();
        // Requires an object tagged "Player" to exist in the scene when this component wakes.
        target = GameObject.FindWithTag("Player").transform;
        Scream = GetComponent<AudioSource>();
        ZombieAnimations = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        enemyState = EnemyZombieState.PATROL;

        // Starting the timer full makes the first Patrol frame pick a destination at once.
        patrolTimer = patrolForThisTime;
        attackTimer = waitBeforeAttack;

        currentChaseDistances = chaseDistance;
        EnemyZombieAttackSC = GetComponent<EnemyZombieAttack>();
        EnemyZombie = GetComponent<EnemyZombie>();
    }

    // Update is called once per frame
    void Update()
    {
        EvaluateStates();
        StopIfIsAttacking();
        // Runs after the state logic, so any velocity set by the state this frame is zeroed while
        // an attack or hit clip plays.
        StopIfIsHitted();
        Evade();
    }

    private void StopIfIsAttacking()
    {
        var clip = GetCurrentClipName(ZombieAnimations);
        var isAttacking = IsAttacking(clip);
        if (isAttacking)
        {
            meshAgent.velocity = Vector3.zero;
        }
    }

    private void StopIfIsHitted()
    {
        var clip = GetCurrentClipName(ZombieAnimations);
        var isHitted = IsHitted(clip);
        if (isHitted)
        {
            meshAgent.velocity = Vector3.zero;
        }
    }

    private void Patrol()
    {
        meshAgent.isStopped = false;
        meshAgent.speed = WalkSpeed;

        patrolTimer += Time.deltaTime;
        if (patrolTimer> patrolForThisTime)
        {
            SetNewRandomDestination();
            patrolTimer = 0f;
        }
        enemyAnimator.Walk();
        
        // The first frame in range starts the scream. Nothing in this class resets Screamed, so
        // once the audio ends the zombie switches to CHASE, and any later return into range goes
        // straight to chasing.
        if (Vector3.Distance(transform.position,target.position) <= chaseDistance)
        {            
            if (!Scream.isPlaying && !Screamed)
            {
                Scream.Play();
                enemyAnimator.Scream();
                Screamed = true;
            }
            if (!Scream.isPlaying && Screamed)
            {
                enemyState = EnemyZombieState.CHASE;
            }
            
        }
    }

    private void Chase()
    {
        var clip = GetCurrentClipName(ZombieAnimations);
        var isAttacking = IsAttacking(clip);
        // While an attack clip plays, Chase does nothing: it sets no destination or speed and
        // changes no state.
        if (isAttacking)
        {
            return;
        }

        meshAgent.isStopped = false;
        meshAgent.speed = RunSpeed;
        meshAgent.SetDestination(target.position);
        // A moving agent shows the run animation, and a standing agent shows the walk animation.
        if (meshAgent.velocity.sqrMagnitude > 0)
        {
            enemyAnimator.RunFaster();
        }
        else
        {
            enemyAnimator.Walk();           
        }
        float distance = Vector3.Distance(transform.position, target.position);
        // With the defaults (1.8 and 3) the zombie leaps from between 3 and 6.8 units away.
        if (distance <= attackDistance + 5f && distance >= jumpDistance)
        {
            enemyState = EnemyZombieState.PREPARED;
        }
        else if (distance <= attackDistance)
        {
            // This branch is reached only below jumpDistance, because the first branch takes 3 to
            // 6.8. With the defaults, 1.8 to 3 and 6.8 to 7 keep chasing, and beyond 7 the zombie
            // returns to patrol. Adding waitBeforeAttack makes the timer at least 2 + deltaTime,
            // so Attack fires on its first frame.
            attackTimer += waitBeforeAttack + Time.deltaTime;
            enemyAnimator.AlertIdle();
            enemyState = EnemyZombieState.ATTACK;

            if (chaseDistance != currentChaseDistances)
            {
                chaseDistance = currentChaseDistances;
            }
        }
        else if (distance > chaseDistance)
        {
            enemyAnimator.Run();
            enemyState = EnemyZombieState.PATROL;
            // A full patrol timer makes the first Patrol frame pick a new destination.
            patrolTimer = patrolForThisTime;
            if (chaseDistance != currentChaseDistances)
            {
                chaseDistance = currentChaseDistances;
            }
        }
    }

    private void Attack()
    {
        // Zeroing the velocity as well as stopping the agent ends its glide at once.
        meshAgent.velocity = Vector3.zero;
        meshAgent.isStopped = true;
        attackTimer += Time.deltaTime;

        float distance = Vector3.Distance(transform.position, target.position);
        // With the defaults, the zombie keeps attacking until the player is beyond 3.8 units (1.8
        // + 2). Even then it waits for the current attack clip to end.
        if (distance > attackDistance + chaseAfterAttackDistance)
        {
            var clip = GetCurrentClipName(ZombieAnimations);
            var isAttacking = IsAttacking(clip);
            if (isAttacking)
            {
                return;
            }
            enemyState = EnemyZombieState.CHASE;
        }
        else if (attackTimer >= waitBeforeAttack)
        {
            // Attacks at most once per waitBeforeAttack seconds (2 by default), because the timer
            // restarts at 0 after each attack.
            enemyAnimator.Attack(target);
            attackTimer = 0f;
            // EnemyZombieAttack applies the damage attackRate seconds after the trigger has
            // started the animation.
            EnemyZombieAttackSC.InvokeAttack();
        }

        RotateTowards(target);
    }

    private void Jump()
    {
        // The CharacterController is on only during the leap. Each path back to the agent disables
        // it again.
        CharacterController.enabled = true;
        float distance = Vector3.Distance(transform.position, target.position);
        Vector3 moveDirection = Vector3.zero;
        // The horizontal push is a fixed 4.5 units per second on each axis toward the target's
        // side, not a normalized direction. A diagonal leap therefore moves about 6.4 units per
        // second.
        moveDirection.x = (transform.position.x > target.position.x ? -1 : 1) * 4.5f;
        moveDirection.z = (transform.position.z > target.position.z ? -1 : 1) * 4.5f;

        if (CharacterController.isGrounded)
        {
            // Landing within attackDistance + 1 (2.8 by default) goes straight to ATTACK.
            if (distance <= attackDistance + 1)
            {
                enemyAnimator.AlertIdle();
                enemyState = EnemyZombieState.ATTACK;
                if (chaseDistance != currentChaseDistances)
                {
                    chaseDistance = currentChaseDistances;
                }
                CharacterController.enabled = false;
                return;
            }

            // A grounded zombie that has already leapt returns to CHASE until JumpAgain clears the
            // flag.
            if (JumpRecently)
            {
                enemyState = EnemyZombieState.CHASE;
                CharacterController.enabled = false;
                meshAgent.isStopped = false;
                return;
            }

            meshAgent.velocity = Vector3.zero;
            meshAgent.isStopped = true;

            VerticalVelocity = -Gravity * Time.deltaTime;

            var clip = GetCurrentClipName(ZombieAnimations);
            var isJumping = IsJumping(clip);
            if (!isJumping)
            {
                enemyAnimator.Jump();
            }
            

            // The launch frame sets upward speed to JumpForce (15). Airborne frames subtract
            // Gravity (14) per second, so the peak comes after about a second.
            VerticalVelocity = JumpForce;
            moveDirection.y = VerticalVelocity;
            CharacterController.Move(moveDirection * Time.deltaTime);
            JumpRecently = true;
            StartCoroutine(JumpAgain());
        }
        else
        {
            VerticalVelocity -= Gravity * Time.deltaTime;
            moveDirection.y = VerticalVelocity;
            CharacterController.Move(moveDirection * Time.deltaTime);
        }
    }

    private IEnumerator JumpAgain()
    {
        // Integer Random.Range excludes 30, so the wait is a whole number of seconds from 10 to
        // 29.
        float awaitTime = Random.Range(10, 30);
        yield return new WaitForSeconds(awaitTime);
        JumpRecently = false;
    }

    /// <summary>
    /// Public so other code can start it after setting BiteRecently. It uses the same 10 to 29
    /// second wait.
    /// </summary>
    public IEnumerator BiteAgain()
    {
        float awaitTime = Random.Range(10, 30);
        yield return new WaitForSeconds(awaitTime);
        BiteRecently = false;
    }

    private void SetNewRandomDestination()
    {
        // Picks a point up to randomRadius away, possibly above or below, since the sphere is 3D.
        // It then snaps that point to the nearest NavMesh position within the same radius, on all
        // areas (-1).
        float randomRadius = Random.Range(patrolRadiusMin, patrolRadiusMax);
        Vector3 randomDirection = Random.insideUnitSphere * randomRadius;
        randomDirection += transform.position;

        NavMesh.SamplePosition(randomDirection, out NavMeshHit navHit, randomRadius, -1);
        meshAgent.SetDestination(navHit.position);
    }

    private void EvaluateStates()
    {
        if (enemyState == EnemyZombieState.PATROL)
        {
            Patrol();
        }
        else if (enemyState == EnemyZombieState.CHASE)
        {
            Chase();
        }
        else if (enemyState == EnemyZombieState.ATTACK)
        {
            Attack();
        }
        else if (enemyState == EnemyZombieState.PREPARED)
        {
            Jump();
        }
    }

    private void RotateTowards(Transform target)
    {
        // Slerp by Time.deltaTime turns only part of the way each frame, so the zombie's facing
        // catches up gradually rather than snapping.
        Vector3 direction = (target.position - transform.position).normalized;
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime);
    }

    public string GetCurrentClipName(Animator ZombieAnimations)
    {
        // Reads the first clip of the current state on layer 0, so at least one clip is expected
        // to be playing there.
        m_CurrentClipInfo = ZombieAnimations.GetCurrentAnimatorClipInfo(0);
        return m_CurrentClipInfo[0].clip.name;
    }

    private bool IsAttacking(string name)
    {
        // Any clip name containing "Attack" or "NeckBite" counts as an attack.
        return name.Contains("Attack") || name.Contains("NeckBite");
    }

    private bool IsHitted(string name)
    {
        return name.Contains("ReactionHit");
    }

    private bool IsJumping(string name)
    {
        return name.Contains("Jump");
    }

    /// <summary>
    /// A finishing move, checked each physics step while the player stays in the trigger. It runs
    /// once per zombie, only for the player, and only when the zombie's health is 30 or less and
    /// the player's active weapon has the one name checked below.
    /// </summary>
    private void Execution(Collider other)
    {
        if (executed)
        {
            return;
        }
        if (!other.tag.Equals("Player"))
        {
            return;
        }
        if (EnemyZombie.Health > 30)
        {
            return;
        }
        var playerActions = other.transform.GetChild(0).GetComponent<PlayerActions>();
        
        Debug.Log(playerActions.Weapons[playerActions.activeWeapon].name);
        if (playerActions.Weapons[playerActions.activeWeapon].name != "2-Hacha")
        {
            return;
        }

        // Shows the prompt while the conditions hold. OnTriggerExit hides it.
        Kill.SetActive(true);

        // The E key or the "R" input button commits the finish: both animators play the execution,
        // health drops to 0, and executed blocks repeats.
        if (Input.GetKey(KeyCode.E) || Input.GetButton("R"))
        {
            playerActions.m_Animator.SetTrigger("Execution");
            ZombieAnimations.SetBool("Execution", true);
            EnemyZombie.Health = 0;
            executed = true;
            Kill.SetActive(false);
        }
    }

    private void Evade()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        Execution(other);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.tag.Equals("Player"))
        {
            return;
        }
        Kill.SetActive(false);
    }
}
