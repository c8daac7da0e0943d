/*
 * Holds the per-level settings and the scene's pools of spawn points, waypoint sets, cover points
 * and static target points. It hands these out so that no two callers get the same entry until
 * that pool is reset. Each pool has a parallel int array in which 1 marks an entry as taken, and
 * Awake sizes these arrays from the serialized ones. Every getter draws a random index and, when
 * that entry is taken, calls itself again until it draws a free one. GameManager calls
 * ResetIndexStats at each wave after the first.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Indexed from 0. GameManager passes the stored 1-based level number minus one.
    /// </summary>
    [SerializeField]
    private GameLevelAttributes[] levels;

    [SerializeField]
    private Transform[] availablePosForPatrolEnemies;

    [SerializeField]
    private Transform[] availablePosForRPGEnemies;


    [SerializeField]
    private Transform[] availablePosForSniperEnemies;

    [SerializeField]
    private Transform[] availablePosForStaticEnemies;

    [SerializeField]
    private Transform[] availableEnemyCoverPoints;

    /// <summary>
    /// Parallel to the serialized arrays of the same kind: 0 means free and 1 means taken.
    /// </summary>
    int[] indexStatusForPatrolEnemies;
    int[] indexStatusForRPGEnemies;
    int[] indexStatusForSniperEnemies;
    int[] indexStatusForStaticEnemies;
    int[] indexStatusForWayPoints;
    int[] indexStatusForCoverPoints;
    int[] indexStatusForStaticTargetPoints;



    [SerializeField]
    private WayPointsContainer[] availableWayPoints;

    [SerializeField]
    private Transform[] availableTargetPointsForStatic;

    // Use this for initialization
    void Awake()
    {
        // Sizes every status array once from the serialized arrays, with all entries starting at
        // 0, free.
        InitArrays();
    }

    // Use this for initialization
    void Start()
    {
    }

    public GameLevelAttributes GetLevelAttributes(int index)
    {
        return levels[index];
    }

    /// <summary>
    /// UnlockNextLevel uses this count to cap the stored selected level.
    /// </summary>
    public int GetLevelsCount()
    {
        return levels.Length;
    }


    public void InitLevelObject(int index)
    {

    }


    /// <summary>
    /// Returns the position of a random free spawn point for the type and marks that point taken. A
    /// taken draw retries by recursion, so the call returns only after it draws a free index.
    /// Example: with 4 points and 3 taken, each draw succeeds with a chance of 1 in 4.
    /// </summary>
    public Vector3 GetPosForEnemy(EnemyType enemy)
    {
        // The zero vector is returned only for a type outside the four cases below.
        Vector3 pos = new Vector3(0f, 0f, 0f);

        int i = 0;
        switch (enemy)
        {
            case EnemyType.Patrolling:
                i = Random.Range(0, availablePosForPatrolEnemies.Length);
                if (indexStatusForPatrolEnemies[i].Equals(0))
                {
                    indexStatusForPatrolEnemies[i] = 1;
                    pos = availablePosForPatrolEnemies[i].position;
                }
                else
                {
                    pos = GetPosForEnemy(enemy);
                }
                break;

            case EnemyType.Sniper:
                i = Random.Range(0, availablePosForSniperEnemies.Length);
                if (indexStatusForSniperEnemies[i].Equals(0))
                {
                    indexStatusForSniperEnemies[i] = 1;
                    pos = availablePosForSniperEnemies[i].position;
                }
                else
                {
                    pos = GetPosForEnemy(enemy);
                }
                break;


            case EnemyType.Static:
                i = Random.Range(0, availablePosForStaticEnemies.Length);
                if (indexStatusForStaticEnemies[i].Equals(0))
                {
                    indexStatusForStaticEnemies[i] = 1;
                    pos = availablePosForStaticEnemies[i].position;
                }
                else
                {
                    pos = GetPosForEnemy(enemy);
                }
                break;


            case EnemyType.RPG:
                i = Random.Range(0, availablePosForRPGEnemies.Length);
                if (indexStatusForRPGEnemies[i].Equals(0))
                {
                    indexStatusForRPGEnemies[i] = 1;
                    pos = availablePosForRPGEnemies[i].position;
                }
                else
                {
                    pos = GetPosForEnemy(enemy);
                }
                break;
        }





        return pos;
    }



    /// <summary>
    /// Uses the same random-retry scheme as GetPosForEnemy over the waypoint containers, which
    /// ResetIndexStats frees at each new wave.
    /// </summary>
    public WayPointsContainer GetWayPoints()
    {
        int i = 0;
        WayPointsContainer container = availableWayPoints[i];

        i = Random.Range(0, availableWayPoints.Length);


        if (indexStatusForWayPoints[i].Equals(0))
        {
            indexStatusForWayPoints[i] = 1;
            container = availableWayPoints[i];
        }
        else
        {
            container = GetWayPoints();
        }

        return container;
    }

    /// <summary>
    /// Accepts only a free point at least range away from pos. If no free point qualifies, it
    /// returns null and the enemy has no cover. ResetIndexStats never frees these points, so taken
    /// cover stays taken for the whole level.
    /// </summary>
    public Transform GetCoverPoint(Vector3 pos, float range)
    {
        bool isAnyPointFree = false;
        for (int p = 0; p < availableEnemyCoverPoints.Length; p++)
        {
            // The pre-scan counts a point only if it is both free and at least range away.
            // Example: with range 10, a free point 8 units away does not count.
            isAnyPointFree |= indexStatusForCoverPoints[p].Equals(0) && Vector3.Distance(availableEnemyCoverPoints[p].position, pos) >= range;
        }
        if (!isAnyPointFree)
        {
            return null;
        }

        int i = 0;
        Transform pointTransform = availableEnemyCoverPoints[i];

        // Each retry is a fresh full call, so the pre-scan runs again on every draw.
        i = Random.Range(0, availableEnemyCoverPoints.Length); 
        if (indexStatusForCoverPoints[i].Equals(0))
        {
            if (Vector3.Distance(availableEnemyCoverPoints[i].position, pos) >= range)
            {
                indexStatusForCoverPoints[i] = 1;

                pointTransform = availableEnemyCoverPoints[i];
            }
            else
            {
                pointTransform = GetCoverPoint(pos, range);
            }
        }
        else
        {
            pointTransform = GetCoverPoint(pos, range);
        }

        return pointTransform;

    }


    /// <summary>
    /// Frees the four spawn-point pools and the waypoint sets. Cover points and static target
    /// points keep their taken marks.
    /// </summary>
    public void ResetIndexStats()
    {
        for (int i = 0; i < indexStatusForPatrolEnemies.Length; i++)
        {
            indexStatusForPatrolEnemies[i] = 0;
        }

        for (int i = 0; i < indexStatusForRPGEnemies.Length; i++)
        {
            indexStatusForRPGEnemies[i] = 0;
        }

        for (int i = 0; i < indexStatusForSniperEnemies.Length; i++)
        {
            indexStatusForSniperEnemies[i] = 0;
        }

        for (int i = 0; i < indexStatusForStaticEnemies.Length; i++)
        {
            indexStatusForStaticEnemies[i] = 0;
        }

        for (int i = 0; i < indexStatusForWayPoints.Length; i++)
        {
            indexStatusForWayPoints[i] = 0;
        }

    }

    private void InitArrays()
    {

        indexStatusForPatrolEnemies = new int[availablePosForPatrolEnemies.Length];

        indexStatusForRPGEnemies = new int[availablePosForRPGEnemies.Length];

        indexStatusForSniperEnemies = new int[availablePosForSniperEnemies.Length];

        indexStatusForStaticEnemies = new int[availablePosForStaticEnemies.Length];

        indexStatusForWayPoints = new int[availableWayPoints.Length];

        indexStatusForCoverPoints = new int[availableEnemyCoverPoints.Length];

        indexStatusForStaticTargetPoints = new int[availableTargetPointsForStatic.Length];
    }

    /// <summary>
    /// Uses the same random-retry scheme. ResetIndexStats never frees these points, so each one is
    /// handed out at most once per level.
    /// </summary>
    public Transform GetTargetPointForStatic()
    {

        int i = Random.Range(0, availableTargetPointsForStatic.Length);

        Transform pointTransform;

        if (indexStatusForStaticTargetPoints[i].Equals(0))
        {
            indexStatusForStaticTargetPoints[i] = 1;

            pointTransform = availableTargetPointsForStatic[i];
        }
        else
        {
            pointTransform = GetTargetPointForStatic();
        }

        return pointTransform;
    }
}
