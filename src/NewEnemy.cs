/*
 * Drives one enemy soldier according to its type. Snipers and RPG shooters stand still, turn
 * toward the player and fire within 35 units. Patrollers walk a waypoint loop and stop to fire
 * within 25. Static enemies hold a post, fire within 25 and, once the player leaves, run to a
 * cover point. SetReady must run before Start, because it supplies the game manager, waypoints and
 * cover point that InitEnemy reads, and it enables the component. Firing is one self-restarting
 * ShootPlayer coroutine, so each StopAllCoroutines call ends the shot loop, and the shoot flag
 * records whether a loop is active.
 */
using System.Collections;
using UnityEngine;


using UnityEngine.AI;


public class NewEnemy : MonoBehaviour
{
    public enum EnemyCurrentState
    {
        Idle,
        Moving,
        Alert,
    }

  

    [SerializeField]
    private EnemyType enemyType;

    [SerializeField]
    private int idleAnimIndex;

    [Space]

    [SerializeField]
    private WayPointsContainer wayPoints;

    /// <summary>
    /// minOffset and maxOffset bound the random delay in whole seconds between shots; Random.Range
    /// with ints excludes the maximum, so 5 and 8 give delays of 5, 6 or 7.
    /// </summary>
    [SerializeField]
    private int minOffset;

    [SerializeField]
    private int maxOffset;

    [Space]

    [SerializeField]
    private int clipSize;

    [SerializeField]
    private int weaponDamage;

    [SerializeField]
    private float shootForce = 3000;

    [SerializeField]
    private GameObject projectile;

    [SerializeField]
    private GameObject shootFX;

    [SerializeField]
    private AudioClip soundShoot;

    [SerializeField]
    private Transform coverPoint;

    /// <summary>
    /// Index 0 is the standard weapon model and index 1 the RPG launcher; InitEnemy touches both,
    /// so at least two entries are needed.
    /// </summary>
    [SerializeField]
    private GameObject[] weapons;

    [SerializeField]
    private GameObject rpgBullet;

    /// <summary>
    /// Radius passed with the enemy's position to the game manager when a static enemy's cover
    /// point is picked.
    /// </summary>
    [SerializeField]
    private float coverRange = 10;


   
    private AudioSource audio;

    public Transform MuzzlePoint;

    private float lastShotTime;
    /// <summary>
    /// Range used by patrolling and static enemies; alertRangeSniper serves snipers and RPG
    /// shooters.
    /// </summary>
    private float alertRange = 25;
    /// <summary>
    /// Per-axis spread, divided by 100 in ShootPlayer, so aim moves at most 0.05 units per axis.
    /// </summary>
    private float shootSpread = 5;
    private float alertRangeSniper = 35;

    private Transform Target;
    private Vector3 moveDirection;
    private Vector3 movePosition;
    private Animator anim;
    private NavMeshAgent agent;
    public bool isAlerted;
    private bool shoot;

    /// <summary>
    /// Set by AlertedBySurrounding and read by SavedPoint; for snipers and RPG shooters nothing in
    /// this class clears it, so they keep aiming and firing at any distance.
    /// </summary>
    [HideInInspector]
    public bool isAlertedBySurronding;

    /// <summary>
    /// True while a static enemy is running to cover; it blocks the static fire and give-up checks
    /// until cover is reached.
    /// </summary>
    private bool isMoving;

    private int counter;


    private Transform targetPoint;
    private int wayPointIndex;
    private Quaternion _lookRotation;
    private Vector3 _direction;
    /// <summary>
    /// The static enemy's post; when it opens fire this Transform is moved to its current position,
    /// so the enemy later walks back to where it stood firing.
    /// </summary>
    private Transform staticEnemyPoint;
    private GameManager gameManager;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetFloat("MoveVelocity", idleAnimIndex);

        agent = GetComponent<NavMeshAgent>();
        audio = GetComponent<AudioSource>();

        InitEnemy();



        // The player is found by tag once, so a Player-tagged object must exist when Start runs.
        Target = GameObject.FindWithTag("Player").transform;

    }

    private void Update()
    {
        if (enemyType.Equals(EnemyType.Sniper) || enemyType.Equals(EnemyType.RPG))
        {
            if (GetDistanceFromPoint(Target.position) <= alertRangeSniper)
            {
                if (!isAlerted && !isAlertedBySurronding)
                {
                    isAlerted = true;
                }

             
            }
            // Leaving range stops the shooting loop; clearing shoot lets it start again on return.
            if (GetDistanceFromPoint(Target.position) >= alertRangeSniper && isAlerted)
            {
                StopAllCoroutines();
                isAlerted = false;
                shoot = false;
            }

            if (isAlerted || isAlertedBySurronding)
            {

                // Direction to the player; the slerp below covers 10 × deltaTime of the remaining
                // angle each frame, about a sixth at 60 frames per second, so turning slows as it
                // closes in.
                _direction = (Target.position - transform.position).normalized;

                //create the rotation we need to be in to look at the target
                 _lookRotation = Quaternion.LookRotation(_direction);

                //rotate us over time according to speed until we are in the required rotation
                 transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 10.0f);

              
                // The flag keeps a single shot loop running; the first shot comes one second after
                // the alert.
                if (!shoot)
                {
                    shoot = true;
                    StartCoroutine(ShootPlayer(1));
                }
            }

        }
        else if (enemyType.Equals(EnemyType.Patrolling))
        {
            if (!isAlerted)
            {
                if (targetPoint)
                {
                    anim.SetFloat("MoveVelocity", 3);

                    agent.SetDestination(targetPoint.position);

                    // A remaining distance of 0.4 units or less counts as arrival, and the next
                    // waypoint becomes the target.
                    if (agent.remainingDistance <= 0.4f)
                    {
                        SetTargetPoint(GetNextWayPoint());
                    }
                }
            }
            else
            {
                // While alerted the patroller only turns toward the player; its agent was stopped
                // when firing began.
                _direction = (Target.position - transform.position).normalized;

                //create the rotation we need to be in to look at the target
                _lookRotation = Quaternion.LookRotation(_direction);

                //rotate us over time according to speed until we are in the required rotation
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 10.0f);

            }


            // Entering range stops the agent and begins firing once; the flag blocks repeated
            // starts each frame. A pending return to patrolling is cancelled.
            if (GetDistanceFromPoint(Target.position) <= alertRange && !shoot)
            {
                shoot = true;
                isAlerted = true;
                agent.isStopped = true;
                StopAllCoroutines();
                StartCoroutine(ShootPlayer(1));
            }

            // Leaving range ends the shot loop at once, but isAlerted stays set for three more
            // seconds, so the patroller keeps facing the player before walking on.
            if (GetDistanceFromPoint(Target.position) > alertRange && shoot)
            {
                shoot = false;
                StopAllCoroutines();
                StartCoroutine(AgainInPatrollingForm(3));
            }


        }
        else if (enemyType.Equals(EnemyType.Static))
        {
            // Static enemies turn only while firing; during the run to cover shoot is false, so
            // the agent steers them.
            if (isAlerted && shoot)
            {
                _direction = (Target.position - transform.position).normalized;

                //create the rotation we need to be in to look at the target
                _lookRotation = Quaternion.LookRotation(_direction);

                //rotate us over time according to speed until we are in the required rotation
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 10.0f);

            }

            if (GetDistanceFromPoint(Target.position) <= alertRange && !shoot && !isMoving)
            {
                // Records the firing spot as the post and turns the agent off, so the enemy stays
                // put while shooting.
                staticEnemyPoint.position = transform.position;
                isAlerted = true;
                shoot = true;
                agent.enabled = false;
                StartCoroutine(ShootPlayer(1));
            }
            // Uses a strict greater-than while AlertedBySurrounding tests greater-or-equal, so a
            // player just out of range also passes the check there and sends this enemy toward
            // cover.
            if (GetDistanceFromPoint(Target.position) > alertRange && shoot && !isMoving)
            {
                StopAllCoroutines();
                isAlerted = false;
                shoot = false;
                agent.enabled = true;
                AlertedBySurrounding();
            }
            // With neither alert set, the enemy walks at speed 0.5 back to its post and stops
            // within 0.4 units of it.
            if (!isAlertedBySurronding && !isAlerted)
            {
                anim.SetFloat("MoveVelocity", 3);
                agent.speed = 0.5f;
                agent.SetDestination(staticEnemyPoint.position);
                if (GetDistanceFromPoint(staticEnemyPoint.position) <= 0.4f)
                {
                    anim.SetFloat("MoveVelocity", idleAnimIndex);
                    agent.isStopped = true;
                }
            }

            // Runs to cover at double speed while moving after a surrounding alert, and stops there,
            // ready to fire again when the player comes back within range.
            if (coverPoint && isAlertedBySurronding && isMoving)
            {
                // Restarts an agent that was stopped at the post so the run to cover can begin.
                if (agent.isStopped)
                {
                    agent.isStopped = false;
                }
                anim.SetFloat("MoveVelocity",4);
                agent.speed = 1f;
                agent.angularSpeed = 120;
                agent.SetDestination(coverPoint.position);
                if (IsDestinationReached())
                {
                    anim.SetFloat("MoveVelocity", idleAnimIndex);
                    agent.isStopped = true;
                    isMoving = false;
                }
            }
        }
    }

    private IEnumerator AgainInPatrollingForm(int sec)
    {
        // Timer started when the player leaves a patroller's range; afterwards the alert clears
        // and the agent resumes the waypoint loop in Update.
        yield return new WaitForSeconds(sec);
     
        isAlerted = false;
        agent.isStopped = false;
    }

    /// <summary>
    /// Straight-line distance, not path length on the NavMesh.
    /// </summary>
    float GetDistanceFromPoint(Vector3 pos)
    {
        return Vector3.Distance(transform.position, pos);
    }

    /// <summary>
    /// counter counts the calls, so arrival is not taken from the first two frames.
    /// </summary>
    bool IsDestinationReached()
    {
        bool isReached = false;
        if (isReached)
            return true;
        // Uses a 1.0 unit tolerance, wider than the 0.4 used for waypoints and the post.
        if (agent.remainingDistance <= 1.0f && counter > 1)
            isReached = true;
        else
            isReached = false;

        counter++;
        return isReached;
    }

    void InitEnemy()
    {
        // Static and patrolling enemies walk on the NavMesh, while snipers and RPG shooters have
        // the agent turned off; patrollers get slow speed and turning and start at waypoint 0.
        switch (enemyType)
        {
            case EnemyType.Static:
                agent.enabled = true;
                // Needs gameManager, which only SetReady assigns.
                staticEnemyPoint = gameManager.GetTargetPointForStatic();
                break;
            case EnemyType.Patrolling:
                
                agent.speed = 0.5f;
                agent.angularSpeed = 30;
                agent.acceleration = 1.5f;
                
                agent.enabled = true;
                wayPointIndex = 0;
                SetTargetPoint(wayPoints.waypoints[wayPointIndex]);
                break;

            case EnemyType.Sniper:
                agent.enabled = false;
                break;

            case EnemyType.RPG:
                agent.enabled = false;
                minOffset = 5;
                maxOffset = 8;
                break;
        }


        if (enemyType.Equals(EnemyType.RPG))
        {
            weapons[0].SetActive(false);
            weapons[1].SetActive(true);
            // RPG enemies fire rpgBullet in place of the Inspector projectile; shootTarget then
            // skips damage setup and impulse for them.
            projectile = rpgBullet;
        }
        else
        {
            weapons[0].SetActive(true);
            weapons[1].SetActive(false);
        }



    }

    /// <summary>
    /// Lets other code set or clear the alert directly, outside the range checks in Update.
    /// </summary>
    public void SetIsAlertedStatus(bool val)
    {
        isAlerted = val;
    }

    /// <summary>
    /// Each run sets MoveVelocity to 2, waits sec seconds, fires once, then starts a new run with a
    /// random delay, so shots continue until StopAllCoroutines ends the chain.
    /// </summary>
    IEnumerator ShootPlayer(int sec)
    {
        anim.SetFloat("MoveVelocity", 2);
        yield return new WaitForSeconds(sec);
        anim.SetTrigger("Shoot");
        Vector3 spread = new Vector3(Random.Range(-shootSpread, shootSpread), Random.Range(-shootSpread, shootSpread),
                                            Random.Range(-shootSpread, shootSpread)) / 100f;
        // Aims one unit below the player's position, measured from the enemy's pivot, though the
        // shot leaves from the muzzle when one is set.
        Vector3 dir = (Target.position + spread - Vector3.up) - transform.position;
        Vector3 posShot = transform.position + Vector3.up;
        if (MuzzlePoint)
        {
            posShot = MuzzlePoint.transform.position;
        }
        shootTarget(posShot, dir.normalized);
        movePosition = transform.position;
        moveDirection = Vector3.zero;
        lastShotTime = Time.time;
        StartCoroutine(ShootPlayer(Random.Range(minOffset, maxOffset)));
    }

    /// <summary>
    /// Spawns the projectile facing the direction, gives non-RPG shots the weapon damage and an
    /// impulse of direction × shootForce, removes it after three seconds and plays the shot sound
    /// only when a projectile exists; the muzzle effect is removed after two.
    /// </summary>
    void shootTarget(Vector3 position, Vector3 direction)
    {
        if (projectile)
        {
            var clone = Instantiate(projectile,
                                                     position,
                                                      transform.rotation);
            clone.transform.forward = direction;
            if (!enemyType.Equals(EnemyType.RPG))
            {
                // Non-RPG projectiles must carry an EnemyBullet component, since the result is
                // used without a check.
                clone.GetComponent<EnemyBullet>().SetDamageBullet(weaponDamage);
                var rb = clone.GetComponent<Rigidbody>();

                if (rb)
                {
                    rb.AddForce(direction * shootForce, ForceMode.Impulse);
                }
            }
            Destroy(clone, 3.0f);
            if (audio && soundShoot)
            {
                audio.PlayOneShot(soundShoot);
            }
        }
        if (shootFX)
        {
            var clone = Instantiate(shootFX,
                position,
                Quaternion.identity);
            clone.transform.forward = direction;
            Destroy(clone, 2.0f);
        }
    }

    void SetTargetPoint(Transform point)
    {
        targetPoint = point;
    }

    Transform GetNextWayPoint()
    {
        // Wraps to 0 after the last waypoint: with three waypoints the order is 0, 1, 2, 0.
        if (wayPointIndex < wayPoints.waypoints.Count - 1)
        {
            wayPointIndex++;
        }
        else
        {
            wayPointIndex = 0;
        }

        return wayPoints.waypoints[wayPointIndex];
    }


    /// <summary>
    /// Called from other code and by the static branch. Patrolling and static enemies react only
    /// when the player is at least alertRange away: the shot loop stops, the agent restarts and
    /// cover becomes the target with isMoving set. Snipers and RPG shooters only take the flag,
    /// which keeps them aiming in Update.
    /// </summary>
    public void AlertedBySurrounding()
    {
        if (GetDistanceFromPoint(Target.position) >= alertRange && !enemyType.Equals(EnemyType.Sniper) && !enemyType.Equals(EnemyType.RPG))
        {
            StopAllCoroutines();
            shoot = false;
            agent.isStopped = false;
            isAlertedBySurronding = true;
            isMoving = true;
            SetTargetPoint(coverPoint);
        }
        if (enemyType.Equals(EnemyType.Sniper) || enemyType.Equals(EnemyType.RPG))
        {
            isAlertedBySurronding = true;
        }
    }

    /// <summary>
    /// Fetches waypoints for patrollers and a nearby cover point for static enemies, then enables
    /// the component; Start must follow this, since InitEnemy reads what it sets.
    /// </summary>
    public void SetReady(GameManager gManager, EnemyType type)
    {
        gameManager = gManager;
        enemyType = type;
        if (type.Equals(EnemyType.Patrolling))
        {
            wayPoints = gameManager.GetWayPoints();
        }

        if (type.Equals(EnemyType.Static))
        {
            coverPoint = gameManager.GetCoverPoint(transform.position, coverRange);
        }

        enabled = true;
    }
}
