using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the start does, from a fresh install.</summary>
static class Play
{
    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.hasQuit = false;
        Zalrotro.IntegrationManager.Instance = new Zalrotro.IntegrationManager();
        UnityEngine.Random.InitState(7);
        Program.Start();
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Program.Run));

    /// <summary>What the game prints to the console while it carries out the commands.</summary>
    public static string Printed(params string[] commands)
    {
        var console = System.Console.Out;
        var printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        Do(commands);
        System.Console.SetOut(console);
        return printed.ToString();
    }

    public static string Text(string name) => Object.FindObjectsOfType<Text>().Last(t => t.name == name).text;

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static int Cash => PlayerPrefs.GetInt("Cash");

    /// <summary>Plays level n from the main menu, past its instruction screen.</summary>
    public static void Level(int n)
    {
        PlayerPrefs.SetInt(GameConfiguration.CURRENT_LEVEL_KEY, n);
        Do("click playButton", "wait 1.5", "click btn_StartGame");
    }

    public static NewEnemy[] Enemies(string type) => Object.FindObjectsOfType<NewEnemy>().Where(e => e.name == type).ToArray();

    /// <summary>Turns the view to the point and fires once.</summary>
    public static void Shoot(Vector3 point)
    {
        var view = Find<Gun>().transform;
        view.rotation = Quaternion.LookRotation(point - view.position);
        Do("fire");
    }

    public static void Shoot(NewEnemy enemy, bool head = false) =>
        Shoot(head ? enemy.transform.GetChild(0).position : enemy.transform.position);
}
