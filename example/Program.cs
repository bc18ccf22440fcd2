using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: loads the first scene, then plays the typed input a step a line and writes what each step changed.
public static class Program
{
    static bool quit;
    static Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    static Dictionary<TextMeshProUGUI, string> texts = new Dictionary<TextMeshProUGUI, string>();
    static string[] settings = Settings();

    public static void Main()
    {
        Start("mainmenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Step(line);
    }

    public static void Start(string scene)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.sceneLoaded = name =>
        {
            Console.WriteLine("scene " + name);
            Look();
        };
        Application.quitting = () =>
        {
            quit = true;
            Console.WriteLine("quit");
        };
        quit = false;
        SceneManager.LoadScene(scene);
        Step("*1");
    }

    // Keys held, `mouse DX DY`, `*N` frames; `click [NAME]`, `hover NAME`, `leave NAME` and `set NAME VALUE` act after
    // one frame (with the left button down for a click), then the step's frames run.
    public static void Step(string line)
    {
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var keys = new List<string>();
        int frames = 1;
        float dx = 0, dy = 0;
        bool click = false;
        Action act = null;
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i], name = i + 1 < words.Length ? words[i + 1] : "*";
            if (word.StartsWith("*")) frames = int.Parse(word.Substring(1));
            else if (word == "mouse") (dx, dy, i) = (float.Parse(words[i + 1]), float.Parse(words[i + 2]), i + 2);
            else if (word == "click" && name.StartsWith("*")) click = true;
            else if (word == "click") (click, act, i) = (true, () => GameObject.Find(name)?.GetComponent<Button>()?.onClick.Invoke(), i + 1);
            else if (word == "hover") (act, i) = (() => GameObject.Find(name)?.GetComponent<EventTrigger>()?.pointerEnter.Invoke(), i + 1);
            else if (word == "leave") (act, i) = (() => GameObject.Find(name)?.GetComponent<EventTrigger>()?.pointerExit.Invoke(), i + 1);
            else if (word == "set") (act, i) = (Set(name, words[i + 2]), i + 2);
            else keys.Add(word);
        }
        if (act != null)
        {
            Engine.Frame(keys, dx, dy, click);
            act();
            click = false;
        }
        for (int f = 0; f < frames && !quit; f++) Engine.Frame(keys, dx, dy, click && f == 0);
        Report();
    }

    static Action Set(string name, string value) => () =>
    {
        var g = GameObject.Find(name);
        if (g?.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = value == "on";
        else if (g?.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) dropdown.value = int.Parse(value);
        else if (g?.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value);
    };

    static string[] Settings() => new[]
    {
        "fullscreen " + (Screen.fullScreen ? "on" : "off"),
        "resolution " + Screen.currentResolution.width + " x " + Screen.currentResolution.height,
        "quality " + QualitySettings.GetQualityLevel(),
        "mixer volume " + (Scenes.mixer.GetFloat("volume", out var volume) ? volume : 0)
    };

    // What the screen holds now, to tell the next changes by.
    static void Look()
    {
        shown = Engine.objects.ToDictionary(g => g, g => g.activeSelf);
        texts = Engine.objects.Select(g => g.GetComponent<TextMeshProUGUI>()).Where(t => t != null).ToDictionary(t => t, t => t.text);
    }

    static void Report()
    {
        foreach (var text in Engine.objects.Select(g => g.GetComponent<TextMeshProUGUI>()).Where(t => t != null))
            if (text.text != texts.GetValueOrDefault(text, "")) Console.WriteLine(text.name + ": " + text.text.Replace("\n", " | "));
        foreach (var g in Engine.objects)
            if (shown.TryGetValue(g, out var was) ? was != g.activeSelf : g.activeSelf && g.transform.parent == null)
                Console.WriteLine(g.name + (g.activeSelf ? " shown" : " hidden"));
        foreach (var (g, was) in shown)
            if (g == null && was && g.transform.parent == null) Console.WriteLine(g.name + " hidden");
        var now = Settings();
        foreach (var setting in now.Except(settings)) Console.WriteLine(setting);
        settings = now;
        Look();
    }
}
