// Does the Unity engine's part for the game on the stand-in of stubs/: builds its two scenes in
// code, runs frames and delivers typed keys and clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Program
{
    /// <summary>
    /// Seconds per frame: "wait 2" runs 40 frames, "wait 0.3" runs 6, and "wait 0.01" rounds to 0
    /// and runs none.
    /// </summary>
    const float Step = 0.05f;

    /// <summary>
    /// Reads commands until input ends or a script calls Application.Quit, which only sets the flag
    /// tested here.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Application.Quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
    }

    /// <summary>
    /// LoadScene only records the name. Build, at the end of this frame, clears all objects and
    /// runs StartMenu, whose scripts get Start on the next frame.
    /// </summary>
    public static void Start()
    {
        SceneManager.Scenes["StartMenu"] = StartMenu;
        SceneManager.Scenes["MainMenuScene"] = MainMenuScene;
        SceneManager.LoadScene("StartMenu");
        Engine.Frame(Step);
    }

    /// <summary>
    /// A key name queues that key for one frame. "Name Method" calls the method at once on that
    /// active object's scripts, then runs one frame. Any other line, or a hidden object or a
    /// missing method, runs no frame.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Split(' ');
        var frames = 1.0;
        if (line == "space" || line == "escape")
        {
            Input.KeysDown.Add(line == "space" ? KeyCode.Space : KeyCode.Escape);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out var seconds))
        {
            frames = Math.Round(seconds / Step);
        }
        else if (words.Length != 2 || Find(words[0]) is not GameObject target || !target.SendMessage(words[1]))
        {
            return "not understood: " + line;
        }
        for (; frames > 0; frames--)
        {
            Engine.Frame(Step);
        }
        return Screen();
    }

    /// <summary>
    /// Hidden objects, including children of a hidden parent, are skipped, so tests use a null
    /// result to mean "not shown". Of equal names, the earliest created wins.
    /// </summary>
    public static GameObject Find(string name) => GameObject.All.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// Gives one line per command, such as "StartMenu: Menu | Click". A Text's string appears in
    /// quotes; otherwise a Slider's value appears to two decimals, 2.5 as "2.5".
    /// </summary>
    static string Screen() => SceneManager.Loaded + ": " + string.Join(" | ", GameObject.All.Where(o => o.activeInHierarchy).Select(o => o.name
        + (o.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : o.GetComponent<Slider>() is Slider slider ? " " + slider.value.ToString("0.##") : "")));

    static void StartMenu()
    {
        var menu = Add<MenuController>("Menu");
        menu.ClickSound = Add<AudioSource>("Click", menu.gameObject);
        menu.CreditsMenu = Object("Credits", menu.gameObject, false);
        Label("CreditsText", menu.CreditsMenu, "A small game about a cat and its milk.");
    }

    /// <summary>
    /// Game and IntroPanel start hidden and unparented. Vacuum, Glass and LevelManager share one
    /// object, and Vacuum and Glass point at the same LevelManager.
    /// </summary>
    static void MainMenuScene()
    {
        var intro = Add<VideoManager>("Intro");
        intro.IntroVideo = Object("Video", intro.gameObject);
        intro.IntroVideo.AddComponent<VideoPlayer>();
        intro.SkipPanel = Object("Skip", intro.gameObject);
        var game = intro.GameCanvas = Object("Game", null, false);
        intro.IntroText = Object("IntroPanel", null, false);
        var vacuum = Add<Vacuum>("Vacuum", game);
        vacuum.Glass = vacuum.gameObject.AddComponent<Glass>();
        vacuum.level = vacuum.Glass.level = vacuum.gameObject.AddComponent<LevelManager>();
        vacuum.GulpSound = Add<AudioSource>("Gulp", game);
        vacuum.MeowSound = Add<AudioSource>("Meow", game);
        vacuum.VacuumSlider = Bar("Meter", game, 10, 0);
        vacuum.MilkSlider = Bar("Milk", game, 100, 100);
        vacuum.ParticleSlider = Bar("Sediment", game, 100, 100);
        vacuum.MilkText = Label("MilkText", game, "100%");
        vacuum.ParticleText = Label("SedimentText", game, "100%");
        vacuum.ScoreText = Label("Score", game, "score: 0");
        vacuum.LevelText = Label("Level", game, "level 1");
        vacuum.EndOfGame = Object("EndOfGame", game, false);
        vacuum.EndText = Label("EndText", vacuum.EndOfGame, "Total score: ");
        Typer(vacuum.EndText, 0);
        Typer(Label("IntroText", intro.IntroText, "Help the cat drink!"), 1).vacum = vacuum;
        var cat = Add<Cat>("Cat", game);
        cat.OpenEyes = Object("OpenEyes", cat.gameObject);
    }

    /// <summary>
    /// Starting inactive hides its children too, since activeInHierarchy checks every parent.
    /// </summary>
    static GameObject Object(string name, GameObject parent = null, bool active = true)
    {
        var created = new GameObject(name);
        created.transform.parent = parent?.transform;
        created.SetActive(active);
        return created;
    }

    /// <summary>
    /// Each call makes a new named object for the component, so Find can reach it by that name.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Object(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// maxValue must be set first, because the setter clamps value to a range that starts as 0 to
    /// 1, so 100 set earlier would become 1.
    /// </summary>
    static Slider Bar(string name, GameObject parent, float max, float value)
    {
        var bar = Add<Slider>(name, parent);
        bar.maxValue = max;
        bar.value = value;
        return bar;
    }

    /// <summary>
    /// The typing sound gets its own child object named "Typing" under the text.
    /// </summary>
    static TypingEffect Typer(Text text, int type)
    {
        var typer = text.gameObject.AddComponent<TypingEffect>();
        typer.Type = type;
        typer.TypingSound = Add<AudioSource>("Typing", text.gameObject);
        return typer;
    }
}
