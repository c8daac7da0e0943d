// The start: does the engine's part and no more. It registers the two scenes, loads MainMenu, runs
// frames of 1/30 s, reads the player's commands from standard input and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameTime = 1f / 30;

    public static void Main()
    {
        Start();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        PlayerLoop.LoadScene("MainMenu");
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) PlayerLoop.Frame(FrameTime);
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "look":
                return Look();
            case "click":
                var tapped = Object.FindObjectsOfType<Button>().Where(b => b.name == words[1]).Reverse().Any(EventSystem.Click);
                Frames(1);
                return tapped ? "" : "nothing to tap named " + words[1] + "\n";
            case "slide":
                var slider = Object.FindObjectsOfType<Slider>().LastOrDefault(s => s.name == words[1] && EventSystem.Reaches(s.gameObject));
                if (slider == null) return "nothing to slide named " + words[1] + "\n";
                slider.value = Number(2);
                Frames(1);
                return "";
            case "key":
                var key = Enum.Parse<KeyCode>(words[1], true);
                Input.keysDown.Add(key);
                Frames(1);
                Input.keysUp.Add(key);
                Frames(1);
                return "";
            case "aim":
                return Aim(new Vector2(Number(1), Number(2)));
            case "fire":
                Input.buttonsDown.Add("Fire1");
                Frames(1);
                return "";
            case "wait":
                Frames(Mathf.RoundToInt(Number(1) / FrameTime));
                return "";
        }
        return "unknown command: " + words[0] + "\n";
    }

    /// <summary>A finger down on the aim area, dragged by drag pixels (y up) for a second, then lifted.</summary>
    static string Aim(Vector2 drag)
    {
        var area = Object.FindObjectOfType<UIAim>();
        if (area == null) return "nothing to aim with\n";
        var at = new Vector2(Screen.width * 0.7f, Screen.height / 2f);
        EventSystem.PointerDown(area.gameObject);
        Touch(at, TouchPhase.Began, 1);
        Touch(at + drag, TouchPhase.Moved, 30);
        Touch(at + drag, TouchPhase.Ended, 1);
        Input.touches = new Touch[0];
        EventSystem.PointerUp(area.gameObject);
        return "";
    }

    static void Touch(Vector2 position, TouchPhase phase, int frames)
    {
        Input.touches = new[] { new Touch { position = position, phase = phase } };
        Frames(frames);
    }

    static bool Visible(GameObject g)
    {
        for (var t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && group.alpha <= 0) return false;
        return true;
    }

    /// <summary>
    /// The visible texts, buttons, sliders and images, a pain overlay, and in the gameplay scene each
    /// enemy in view with its screen position (pixels from the bottom left; the crosshair is the
    /// centre) and distance.
    /// </summary>
    public static string Look()
    {
        var screen = new StringBuilder("-- " + SceneManager.GetActiveScene().name + " --\n");
        foreach (var g in Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(Visible))
        {
            var image = g.GetComponent<Image>();
            var sprite = image != null && image.sprite != null ? " <" + image.sprite.name + ">" : "";
            if (g.GetComponent<Button>() is Button button)
                screen.Append("[" + g.name + "] " + button.GetComponentInChildren<Text>()?.text + sprite + (button.interactable ? "" : " (locked)") + "\n");
            else if (g.GetComponent<Text>() is Text text && text.text != "" && g.transform.parent?.GetComponent<Button>() == null)
                screen.Append(g.name + ": " + text.text + "\n");
            else if (g.GetComponent<Slider>() is Slider slider)
                screen.Append(g.name + " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
            else if (sprite != "")
                screen.Append(g.name + ":" + sprite + "\n");
            else if (g.GetComponent<GUITexture>() is GUITexture overlay)
                screen.Append("pain overlay, alpha " + overlay.color.a.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
        }
        var view = Object.FindObjectOfType<Gun>()?.transform;
        if (view != null)
            foreach (var enemy in Object.FindObjectsOfType<NewEnemy>())
            {
                var body = Project(view, enemy.transform.position);
                var head = Project(view, enemy.transform.GetChild(0).position);
                if (body != null)
                    screen.Append("enemy " + enemy.name + ": body " + body + ", head " + head + ", "
                        + Vector3.Distance(view.position, enemy.transform.position).ToString("0.0", CultureInfo.InvariantCulture) + " m\n");
            }
        return screen.ToString();
    }

    /// <summary>Where a point shows on the screen for a 60 degree field of view, or null when out of view.</summary>
    static string Project(Transform view, Vector3 point)
    {
        var local = Quaternion.Inverse(view.rotation) * (point - view.position);
        float focal = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
        float x = Screen.width / 2f + local.x / local.z * focal, y = Screen.height / 2f + local.y / local.z * focal;
        if (local.z <= 0 || x < 0 || x > Screen.width || y < 0 || y > Screen.height) return null;
        return "(" + Mathf.RoundToInt(x) + ", " + Mathf.RoundToInt(y) + ")";
    }
}
