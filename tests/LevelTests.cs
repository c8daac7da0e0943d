/*
 * Tests the whole level flow through the Play helper and Program.Look's text view of the screen:
 * menu, intro, timed waves, won and failed screens, the cash and unlocks saved in PlayerPrefs,
 * pause and its menu, aiming and firing, and kill counting. Each test begins with Play.Fresh, then
 * either clicks from the menu or loads a level with Play.Level.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    /// <summary>
    /// The tower sniper is left out so counts cover wave enemies only.
    /// </summary>
    static NewEnemy[] Spawned() => Object.FindObjectsOfType<NewEnemy>().Where(e => e.name != "TowerSniper").ToArray();

    [Fact]
    public void LevelOneIsWonInTwoWavesAndUnlocksLevelTwo()
    {
        Play.Fresh();
        // Starting cash of 100 makes the later 640 show the 540 total added: 100 + 540 = 640.
        PlayerPrefs.SetInt("Cash", 100);
        Play.Do("click playButton", "wait 1.5");
        var intro = Program.Look();
        Assert.Contains("screenTittle: Frozen Outpost", intro);
        Assert.Contains("screenDescription: Kill 4 enemies: patrols and snipers.", intro);

        Play.Do("click btn_StartGame");
        Assert.Contains("txt_levelWaveCount: Wave 1", Program.Look());
        Assert.Single(Spawned());
        Play.Do("wait 1.1");
        Assert.Equal(new[] { "Patrolling", "Sniper" }, Spawned().Select(e => e.name).OrderBy(n => n));
        // About a second into the level; the 117 to 119 range allows for how the countdown rounds.
        var timer = int.Parse(Play.Text("levelTimer"));
        Assert.InRange(timer, 117, 119);
        foreach (var enemy in Spawned()) Play.Shoot(enemy);

        Play.Do("wait 4.5");
        Assert.Contains("txt_levelWaveCount: Wave 2", Program.Look());
        Assert.Equal(2, Spawned().Length);
        foreach (var enemy in Spawned()) Play.Shoot(enemy);
        // Two waves of two give the 4 kills the intro asks for.
        Assert.Equal("4", Play.Text("txt_enemiesCount"));

        // Once won, neither a later tower kill nor the player's death ends the level again.
        Play.Do("wait 1.1");
        Play.Shoot(Play.Enemies("TowerSniper").Single());
        GameObject.FindWithTag("Player").GetComponent<DamageManager>().ApplyDamage(200, Vector3.zero, null, 0);
        Play.Do("wait 2.1");
        var end = Program.Look();
        Assert.Contains("screenTittle: <spr_LevelCompleted>", end);
        Assert.Contains("valueTotal: 540", end);
        Assert.Equal(640, Play.Cash);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConfiguration.KEY_FIRST_LEVEL_COMPLETED));
        // Only the next level is unlocked; Level3 stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
        Play.Do("click btn_Next", "wait 1.1", "click btn_Start", "wait 1");
        var menu = Program.Look();
        Assert.Contains("[Level2] Level 2 <spr_Selected>", menu);
        Assert.Contains("txt_CashInHand: 640", menu);
    }

    [Fact]
    public void WinningTheLastLevelKeepsItSelected()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("Level2", 1);
        PlayerPrefs.SetInt("Level3", 1);
        Play.Level(3);
        // The loop's increment runs the 1.1 s wait after each round, so four rounds each shoot
        // every spawned enemy in the head and then let the next ones appear.
        for (int i = 0; i < 4; i++, Play.Do("wait 1.1"))
            foreach (var enemy in Spawned()) Play.Shoot(enemy, head: true);
        Play.Do("wait 2.1");
        Assert.Contains("screenTittle: <spr_LevelCompleted>", Program.Look());
        Play.Do("click btn_Next", "wait 1.1", "click btn_Start", "wait 1");
        Assert.Contains("[Level3] Level 3 <spr_Selected>", Program.Look());
        Play.Do("click btn_Back", "wait 1", "click playButton", "wait 1.5");
        // After going back, the intro shows level 3's title, so winning the last level left it
        // selected.
        Assert.Contains("screenTittle: Summit", Program.Look());
    }

    [Fact]
    public void TooFewHeadshotsFailTheLevelAndHideNext()
    {
        Play.Fresh();
        Play.Level(2);
        Play.Do("wait 1.1");
        // Only body shots are used here, which falls short of the headshots level 2 needs, so the
        // level fails, Next is hidden and Level3 stays locked.
        foreach (var enemy in Spawned()) Play.Shoot(enemy);
        Play.Do("wait 4.5");
        foreach (var enemy in Spawned()) Play.Shoot(enemy);
        Play.Do("wait 2.1");
        var end = Program.Look();
        Assert.Contains("screenTittle: <spr_LevelFailed>", end);
        Assert.DoesNotContain("[btn_Next]", end);
        Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
    }

    [Fact]
    public void TheLevelFailsWhenTimeRunsOut()
    {
        Play.Fresh();
        Play.Level(1);
        // The player is moved out of range so enemy fire cannot fail the level first; the time
        // limit must run out between 119 and 121.1 s of waiting.
        GameObject.FindWithTag("Player").transform.position = new Vector3(0, 1, -100);
        Play.Do("wait 119");
        Assert.DoesNotContain("spr_LevelFailed", Program.Look());
        Play.Do("wait 2.1");
        Assert.Contains("screenTittle: <spr_LevelFailed>", Program.Look());
    }

    [Fact]
    public void PauseStopsTheLevelAndItsMenusLeadOn()
    {
        Play.Fresh();
        Play.Level(1);
        Play.Do("key P");
        Assert.Equal(0, Time.timeScale);
        var timer = Play.Text("levelTimer");
        var enemies = Spawned().Length;
        // While paused, 3 s pass without the timer or enemy count changing, yet the sensitivity
        // slider still sets sensitivityX.
        Play.Do("wait 3", "slide gameSensitivitySlider 0.5");
        Assert.Equal(timer, Play.Text("levelTimer"));
        Assert.Equal(enemies, Spawned().Length);
        Assert.Equal(0.5f, Play.Find<MouseLooking>().sensitivityX);

        Play.Do("click btn_Resume", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(timer, Play.Text("levelTimer"));
        Play.Do("click btn_Paused", "click btn_Restart", "wait 1.1");
        Assert.Contains("screenTittle: Frozen Outpost", Program.Look());
        Play.Do("click btn_Paused", "click btn_Home", "wait 1.1");
        Assert.Contains("[btn_Start]", Program.Look());
    }

    [Fact]
    public void DraggingTurnsTheViewWithTheSavedSensitivityAndFiringUsesTheClip()
    {
        Play.Fresh();
        PlayerPrefs.SetFloat("Sensitivity", 0.5f);
        Play.Level(1);
        var view = Play.Find<Gun>().transform;
        // A drag of 90 at sensitivity 0.5 turns the heading, taken from atan2 of forward x and z,
        // by about 5 degrees; a negative second value tilts the view up.
        Play.Do("aim 90 0");
        Assert.InRange(Mathf.Rad2Deg * (float)System.Math.Atan2(view.forward.x, view.forward.z), 4.5f, 5.5f);
        Play.Do("aim 0 -90");
        Assert.True(view.forward.y > 0.05f);

        // Two shots leave 3, so the clip holds 5; after three more, 5 shows again, so an empty
        // clip refills.
        Play.Do("fire", "fire");
        Assert.Equal("3", Play.Text("txt_BulletsLeft"));
        Play.Do("fire", "fire", "fire");
        Assert.Equal("5", Play.Text("txt_BulletsLeft"));
    }

    [Fact]
    public void HitsKillCountingHeadshotsAndTowerKillsApart()
    {
        Play.Fresh();
        Play.Level(3);
        Play.Shoot(Spawned().Single(), head: true);
        Assert.Contains("tag : Head", Play.Text("txt_info"));
        Assert.Equal("1", Play.Text("txt_valueHeadShot"));
        Assert.Equal("1", Play.Text("txt_enemiesCount"));
        Assert.Empty(Spawned());

        // A tower kill leaves txt_enemiesCount at 1, so it is counted apart from wave kills.
        Play.Shoot(Play.Enemies("TowerSniper").Single());
        Assert.Empty(Play.Enemies("TowerSniper"));
        Assert.Equal("1", Play.Text("txt_enemiesCount"));
    }
}
