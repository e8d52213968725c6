/*
 * Runs the mutant as a state machine that Update evaluates until the mutant dies. The player
 * becomes GOTarget through this object's trigger volume. The target is dropped when the player
 * leaves the volume, moves beyond ChaseDistance, or after each Attack2. Chase switches between an
 * upright walk and a crawling run by distance, pausing the agent while the stand-up or lie-down
 * clip plays. Attack fires Attack2 on a timer and pauses chasing until the clip ends. EvalDead
 * ends everything once health reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MutantController : MonoBehaviour
{
    private Mutant Mutant;
    public enum MutantStates
    {
        PATROL,
        CHASE,
        ATTACK,
        AROUND,
        IDLE,
        DEAD
    }
    /// <summary>
    /// IDLE has no handler in EvalStates and is skipped by IdleIfIsNotMoving, so in that state
    /// Update only checks for death.
    /// </summary>
    public MutantStates MutantState;

    //Private
    private GameObject GOTarget;
    private CharacterController CharacterController;
    private MutantAnimations MutantAnimations;
    private NavMeshAgent MutantMeshAgent;
    private float PatrolTimer;
    /// <summary>
    /// IsCrawling is the posture. IsStandUp and IsLieDown are true only while the matching
    /// transition clip plays, and they block movement.
    /// </summary>
    private bool IsCrawling;
    private bool IsStandUp;
    private bool IsLieDown;
    
    public float PatrolForThisTime = 10f;
    public float PatrolRadiusMin = 60f, PatrolRadiusMax = 120f;

    public float AttackDistance = 3.0f;
    public float ChaseDistance = 25.0f;
    public float RunDistance = 6.0f;

    /// <summary>
    /// AttackTime counts toward AttackTimeRatio. Chase resets it to 8, which equals the default
    /// ratio, so the first Attack frame already exceeds it and Attack2 plays at once.
    /// </summary>
    public float AttackTime = 8f;
    public float AttackTimeRatio = 8f;

    private bool CanChase = true;
    private bool CanAttack = true;
    private readonly float WalkSpeed = 3.5f;
    private readonly float RunSpeed = 7f;

    private void Start()
    {
        this.Mutant = GetComponent<Mutant>();
        GOTarget = GameObject.FindGameObjectWithTag("Player");
        CharacterController = GetComponent<CharacterController>();
        MutantAnimations = GetComponent<MutantAnimations>();
        MutantMeshAgent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (!Mutant.IsDead)
        {
            EvalStates();
            IdleIfIsNotMoving();
            EvalDead();
        }       
    }

    private void EvalStates()
    {
        switch (MutantState)
        {
            case MutantStates.PATROL:
                Patrol();
                break;
            case MutantStates.CHASE:
                Chase();
                break;
            case MutantStates.ATTACK:
                Attack();
                break;
            case MutantStates.AROUND:
                MoveAroundTarget();
                break;
            case MutantStates.DEAD:
                MutantMeshAgent.speed = 0;
                break;
        }
    }

    private void Patrol()
    {
        // Any target means chase. Without one, a new random destination is chosen every
        // PatrolForThisTime seconds (10 by default).
        if (GOTarget != null)
        {
            MutantState = MutantStates.CHASE;
            return;
        }
        
        PatrolTimer += Time.deltaTime;
        if (PatrolTimer > PatrolForThisTime)
        {
            SetNewRandomDestination();
            PatrolTimer = 0f;
        }
    }

    private void Chase()
    {
        if (!CanChase)
        {
            return;
        }

        if (GOTarget == null)
        {
            MutantState = MutantStates.PATROL;
            return;
        }

        AttackTime = 8f;

        LookTarget();

        float distance = Vector3.Distance(GOTarget.transform.position, transform.position);
        // At RunDistance (6) or more the mutant crawls. The first such frame triggers the lie-down
        // clip and parks the agent on its own position until LieDownComplete runs 0.8 seconds
        // later.
        if (distance >= RunDistance)
        {
            if (!IsCrawling)
            {
                MutantAnimations.LieDown();
                IsCrawling = true;
                IsLieDown = true;
                MutantAnimations.SetIsCrawling(IsCrawling);
                MutantMeshAgent.SetDestination(transform.position);
                StartCoroutine(LieDownComplete());
            }
            
            if (!IsLieDown)
            {
                MutantMeshAgent.speed = RunSpeed;
                MutantAnimations.RunCrawl();
            }
            
        }
        else
        {
            // Back within 6 units, a crawling mutant stands up. It is held in place for the 0.8
            // second stand-up clip before walking at 3.5.
            if (IsCrawling)
            {
                MutantAnimations.StandUp();
                IsCrawling = false;
                IsStandUp = true;
                MutantMeshAgent.SetDestination(transform.position);
                StartCoroutine(StandUpComplete());
            }
            
            if (!IsStandUp)
            {
                MutantMeshAgent.speed = WalkSpeed;
                MutantAnimations.Walk();
            }
        }
        
        // Beyond 25 units the chase ends and the target is forgotten, and within 3 units the
        // mutant attacks. Otherwise the destination follows the target, unless a posture change is
        // under way.
        if (distance > ChaseDistance)
        {
            MutantState = MutantStates.PATROL;
            GOTarget = null;
        }
        else if (distance <= AttackDistance)
        {
            MutantState = MutantStates.ATTACK;
        }
        else if (!IsStandUp && !IsLieDown)
        {
            MutantMeshAgent.SetDestination(GOTarget.transform.position);
        }
    }

    private void Attack()
    {
        if (!CanAttack)
        {
            return;
        }

        if (GOTarget == null)
        {
            MutantState = MutantStates.PATROL;
            return;
        }

        LookTarget();

        // For example, entering from Chase with AttackTime at 8, the first frame gives 8 +
        // deltaTime, which exceeds 8.
        AttackTime += Time.deltaTime;
        // When the timer expires, one Attack2 plays, the target is dropped and the agent stops.
        // Chasing, attacking and the agent stay off for Attack2AnimationTime (2.7 s).
        if (AttackTime > AttackTimeRatio)
        {
            AttackTime = 0;
            CanAttack = false;
            CanChase = false;
            GOTarget = null;
            MutantMeshAgent.isStopped = true;
            MutantMeshAgent.ResetPath();
            MutantAnimations.Attack2();
            StartCoroutine(CanAttackAgain());
            return;
        }

        float Distance = Vector3.Distance(GOTarget.transform.position, transform.position);
        if (Distance > AttackDistance && CanChase)
        {
            MutantState = MutantStates.CHASE;
            AttackTime = AttackTimeRatio;
        }
    }

    private void LookTarget()
    {
        // Uses the mutant's own height, so it turns only around the vertical axis.
        Vector3 target = new Vector3(GOTarget.transform.position.x, transform.position.y, GOTarget.transform.position.z);
        transform.LookAt(target);
    }

    private void IdleIfIsNotMoving()
    {
        // Applies only in PATROL and ATTACK. In CHASE, the Walk and RunCrawl calls set the
        // Movement code instead.
        if (MutantState == MutantStates.PATROL || MutantState == MutantStates.ATTACK)
        {
            if (MutantMeshAgent.velocity == Vector3.zero)
            {
                MutantAnimations.Idle();
            }
            else
            {
                MutantAnimations.Walk();
            }
        }
    }

    private void SetNewRandomDestination()
    {
        float randomRadius = Random.Range(PatrolRadiusMin, PatrolRadiusMax);
        Vector3 randomDirection = Random.insideUnitSphere * randomRadius;
        randomDirection += transform.position;

        NavMesh.SamplePosition(randomDirection, out NavMeshHit navHit, randomRadius, -1);
        MutantMeshAgent.SetDestination(navHit.position);
    }

    private void MoveAroundTarget()
    {
        Vector3 targetPosition = GOTarget.transform.position;
        targetPosition.y = transform.position.y;
        transform.LookAt(targetPosition);
    }

    private void EvalDead()
    {
        // While IsDead stays true, Update calls nothing more, so the enemy count drops and Die
        // plays only once. The object is destroyed 8 seconds later.
        if (Mutant.Health <= 0)
        {
            MutantState = MutantStates.DEAD;
            Mutant.IsDead = true;
            MutantMeshAgent.SetDestination(transform.position);
            MutantMeshAgent.speed = 0f;
            if (Mutant.ParentEnemyGenerator != null)
            {
                Mutant.ParentEnemyGenerator.DecreaseEnemies();
            }
            MutantAnimations.Die();
            Destroy(gameObject, 8f);
        }
    }
    
    private IEnumerator CanAttackAgain()
    {
        // Restores chasing, attacking and agent motion after 2.7 seconds. GOTarget stays null
        // until the trigger sets it again, so the next Attack frame falls back to PATROL unless
        // the trigger has done so.
        yield return new WaitForSeconds(MutantAnimations.Attack2AnimationTime);
        CanChase = true;
        CanAttack = true;
        MutantMeshAgent.isStopped = false;
    }
    
    private IEnumerator StandUpComplete()
    {
        yield return new WaitForSeconds(MutantAnimations.StandUpAnimationTime);
        IsStandUp = false;
        IsCrawling = false;
    }
    
    private IEnumerator LieDownComplete()
    {
        yield return new WaitForSeconds(MutantAnimations.LieDownAnimationTime);
        IsLieDown = false;
        IsCrawling = true;
        // Clears the animator's Crawling bool while IsCrawling stays true, so the controller still
        // treats the mutant as crawling.
        MutantAnimations.SetIsCrawling(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.tag.Equals("Player"))
        {
            return;
        }

        if (!CanChase)
        {
            return;
        }

        GOTarget = other.gameObject;
        MutantMeshAgent.SetDestination(GOTarget.transform.position);
    }

    private void OnTriggerStay(Collider other)
    {
        if (!other.tag.Equals("Player"))
        {
            return;
        }

        if (!CanChase)
        {
            return;
        }

        // Refreshed every physics step the player stays inside, so the destination tracks the
        // player. Nothing is taken while Attack2 has chasing paused.
        GOTarget = other.gameObject;
        MutantMeshAgent.SetDestination(GOTarget.transform.position);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.tag.Equals("Player"))
        {
            return;
        }
        // Clearing the target makes Chase and Attack fall back to PATROL on their next active
        // frame.
        GOTarget = null;
    }

}
