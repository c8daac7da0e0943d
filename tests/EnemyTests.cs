/*
 * Tests enemy behaviour through the Play helper, mostly on level 3 and once on level 1: who
 * becomes alerted, the damage shots deal, patrol loops, holding a point and running for cover, and
 * the ways enemies fail a level. Each test begins with Play.Fresh and Play.Level, moves the player
 * or enemies by setting positions directly, advances play with "wait" commands, and reads the
 * results from enemy state, the player's DamageManager, on-screen text and Program.Look. Private
 * NewEnemy fields are read through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Far enough along z to be outside the 25 and 35 firing ranges the test names give.
    /// </summary>
    static readonly Vector3 FarAway = new Vector3(0, 1, -100);

    /// <summary>
    /// GetField gives null for a wrong name, so GetValue then throws NullReferenceException; a
    /// field of another type throws InvalidCastException at the cast.
    /// </summary>
    static T Field<T>(NewEnemy enemy, string name) =>
        (T)typeof(NewEnemy).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(enemy);

    static Transform Player => GameObject.FindWithTag("Player").transform;

    [Fact]
    public void SnipersAndRpgsFireWithin35BulletsAndRocketsHurtAndTheOverlayFades()
    {
        Play.Fresh();
        Play.Level(3);
        Play.Shoot(Play.Enemies("TowerSniper").Single());
        Play.Do("wait 3.1");
        var sniper = Play.Enemies("Sniper").Single();
        Assert.True(sniper.isAlerted);
        Assert.True(Play.Enemies("RPG").Single().isAlerted);
        Assert.False(Play.Enemies("Patrolling").Single().isAlerted);

        var player = Player.GetComponent<DamageManager>();
        var hits = new List<int>();
        // 120 steps of 0.033 s cover about 4 s; steps are kept short so that two hits in one step
        // are less likely to add into one drop, letting the 50 and 5 drops show up as separate
        // entries.
        for (int i = 0; i < 120; i++)
        {
            int hp = player.GetHp();
            Play.Do("wait 0.033");
            if (player.GetHp() < hp) hits.Add(hp - player.GetHp());
        }
        Assert.Contains(50, hits);
        Assert.Contains(5, hits);
        // Right after the hits the overlay's alpha is still between 0.1 and 1; two seconds on,
        // Look no longer lists it.
        Assert.InRange(Object.FindObjectOfType<GUITexture>().color.a, 0.1f, 1f);
        Play.Do("wait 2");
        Assert.DoesNotContain("pain overlay", Program.Look());

        // z 40 and then z 30 bracket the 35 range; lastTrigger is cleared first so only a trigger
        // set after the move counts.
        sniper.transform.position = new Vector3(0, 1, 40);
        Play.Do("wait 0.1");
        Assert.False(sniper.isAlerted);
        var anim = sniper.GetComponent<Animator>();
        anim.lastTrigger = null;
        sniper.transform.position = new Vector3(0, 1, 30);
        Play.Do("wait 1.1");
        Assert.Equal("Shoot", anim.lastTrigger);
        Assert.Equal("shot", sniper.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void PatrollersWalkTheirWaypointsInALoopAndStopToFireWithin25()
    {
        Play.Fresh();
        Play.Level(3);
        Player.position = FarAway;
        var patrol = Play.Enemies("Patrolling").Single();
        var agent = patrol.GetComponent<NavMeshAgent>();
        Play.Do("wait 0.1");
        var points = Field<WayPointsContainer>(patrol, "wayPoints").waypoints;
        // Placing the patroller on each waypoint in turn makes it pass them all, so it should next
        // head back to the first; closing at least 0.4 in 1 s shows the loop.
        foreach (var point in points)
        {
            patrol.transform.position = point.position;
            Play.Do("wait 0.1");
        }
        float before = Vector3.Distance(patrol.transform.position, points[0].position);
        Play.Do("wait 1");
        Assert.True(Vector3.Distance(patrol.transform.position, points[0].position) < before - 0.4f);

        Player.position = patrol.transform.position + new Vector3(0, 0, -20);
        Play.Do("wait 0.1");
        Assert.True(patrol.isAlerted && agent.isStopped);
        // Out of range it stays alerted at 2.8 s but not at 3.1 s, so the alert lasts about 3 s
        // and the agent then walks again.
        Player.position = FarAway;
        Play.Do("wait 2.8");
        Assert.True(patrol.isAlerted);
        Play.Do("wait 0.3");
        Assert.False(patrol.isAlerted || agent.isStopped);

        // Back within range before the 3 seconds are up: it keeps firing where it stands.
        Player.position = patrol.transform.position + new Vector3(0, 0, -20);
        Play.Do("wait 0.1");
        Player.position = FarAway;
        Play.Do("wait 0.1");
        Player.position = patrol.transform.position + new Vector3(0, 0, -20);
        Play.Do("wait 3.1");
        Assert.True(patrol.isAlerted && agent.isStopped);
    }

    [Fact]
    public void StaticEnemiesHoldTheirPointFireWithin25AndRunForCover()
    {
        Play.Fresh();
        Play.Level(3);
        Player.position = FarAway;
        Play.Do("wait 1.1");
        var guard = Play.Enemies("Static").Single();
        var agent = guard.GetComponent<NavMeshAgent>();
        var point = Field<Transform>(guard, "staticEnemyPoint").position;
        // After the 1.1 s start it must close at least 0.4 toward its point in 1 s.
        float before = Vector3.Distance(guard.transform.position, point);
        Play.Do("wait 1");
        Assert.True(Vector3.Distance(guard.transform.position, point) < before - 0.4f);

        Player.position = guard.transform.position + new Vector3(0, 0, -20);
        Play.Do("wait 0.1");
        Assert.True(guard.isAlerted);
        Assert.False(agent.enabled);

        // Once the player leaves range the guard turns alerted by surroundings and its agent is
        // enabled again, heading for coverPoint.
        Player.position = FarAway;
        Play.Do("wait 0.1");
        Assert.True(guard.isAlertedBySurronding && agent.enabled);
        var cover = Field<Transform>(guard, "coverPoint").position;
        before = Vector3.Distance(guard.transform.position, cover);
        Play.Do("wait 1");
        Assert.True(Vector3.Distance(guard.transform.position, cover) < before - 0.8f);

        // At cover it stops, and fires again when the player comes back within range.
        guard.transform.position = cover;
        Play.Do("wait 0.1");
        Assert.True(agent.isStopped);
        Player.position = cover + new Vector3(0, 0, -20);
        Play.Do("wait 0.1");
        Assert.True(guard.isAlerted);
        Assert.False(agent.enabled);

        // Cover is handed out only while a free point lies far enough away.
        var levelManager = Play.Find<LevelManager>();
        // No free point is 1000 away; at distance 0 two calls get a point and the third gets null,
        // showing that each point handed out stays taken.
        Assert.Null(levelManager.GetCoverPoint(cover, 1000));
        Assert.NotNull(levelManager.GetCoverPoint(cover, 0));
        Assert.NotNull(levelManager.GetCoverPoint(cover, 0));
        Assert.Null(levelManager.GetCoverPoint(cover, 0));
    }

    [Fact]
    public void EnemyFireWearsThePlayerDownToAFailedLevel()
    {
        Play.Fresh();
        Play.Level(1);
        // 100 s without shooting back is enough for enemy fire to bring the health text to 0 and
        // show the failed screen.
        Play.Do("wait 100");
        Assert.Equal("0", Play.Text("txt_playerHealth"));
        Assert.Contains("screenTittle: <spr_LevelFailed>", Program.Look());
    }

    [Fact]
    public void AnAlertedEnemyAtTheSavedPointFailsTheLevel()
    {
        Play.Fresh();
        Play.Level(3);
        Play.Do("wait 0.1");
        var patrol = Play.Enemies("Patrolling").Single();
        // The alert is forced and the patroller placed on the SavedPoint, so only reaching that
        // point, not a shot, can fail the level within 1.1 s.
        patrol.SetIsAlertedStatus(true);
        patrol.transform.position = Object.FindObjectOfType<SavedPoint>().transform.position;
        Play.Do("wait 1.1");
        Assert.Contains("screenTittle: <spr_LevelFailed>", Program.Look());
    }
}
