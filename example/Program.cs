/*
 * Drives the game from standard input. Start loads Menu and runs one frame, then each line goes to
 * Act until input ends or Engine.quit turns true. Act turns a line into a button invoke, a toggle
 * flip, a slider value, a message or input passed to Engine.Frame, and then runs one closing
 * frame. Find and Look share one walk that yields active objects parent first and skips inactive
 * subtrees. Errors are printed and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvlaTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: plays the Unity player's part. Registers the scenes, loads "Menu", then reads one action a
/// line and runs frames: click PATH, slide PATH VALUE, touch X Y [X Y ...], key Escape, wait SECONDS, look.
/// PATH is an object's name, or parent/child where names repeat.
/// </summary>
public static class Program {
    const float FrameTime = 0.05f;

    public static void Main() {
        Start();
        string line;
        // Engine.quit is tested before the next read, so an action that quits ends the program
        // without waiting for another line.
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            try {
                Act(line);
            } catch (Exception e) {
                // A mistyped action, or what the game threw in answer to it, as Unity's console shows it.
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    public static void Start() {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frame(FrameTime);
    }

    public static void Act(string line) {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject target = null;
        // Only click and slide need a target. A missing path or no active match prints a note and
        // returns before the closing frame runs.
        if (words[0] == "click" || words[0] == "slide") {
            target = words.Length > 1 ? Find(words[1]) : null;
            if (target == null) {
                Console.WriteLine("No active object " + (words.Length > 1 ? words[1] : "named"));
                return;
            }
        }
        switch (words[0]) {
            case "click":
                Button button = target.GetComponent<Button>();
                Toggle toggle = target.GetComponent<Toggle>();
                // A Button wins over a Toggle on the same object, and an object with neither gets
                // the OnMouseDown message.
                if (button) button.onClick.Invoke();
                else if (toggle) toggle.isOn = !toggle.isOn;
                else target.SendMessage("OnMouseDown");
                break;
            case "slide":
                target.GetComponent<Slider>().value = Number(words[2]);
                break;
            case "touch":
                // Each X Y pair is one frame with the mouse there, and an unpaired last number is
                // ignored: touch 10 20 30 40 runs frames at (10, 20) and (30, 40), then the
                // closing frame.
                for (int i = 1; i + 1 < words.Length; i += 2) {
                    Engine.Frame(FrameTime, mouse: new Vector3(Number(words[i]), Number(words[i + 1]), 0));
                }
                break;
            case "key":
                Engine.Frame(FrameTime, Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // Together with the closing frame this gives about SECONDS of frames: wait 0.2
                // runs frames at t = 0.05, 0.10 and 0.15 here, then one more at the end of Act.
                for (float t = FrameTime; t < Number(words[1]); t += FrameTime) Engine.Frame(FrameTime);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("Unknown action: " + line);
                return;
        }
        Engine.Frame(FrameTime);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The first active object that the path names.</summary>
    public static GameObject Find(string path) {
        string[] names = path.Split('/');
        // Names are matched from the last one up through the parents, so a/b matches an object b
        // whose parent is a, while a single name matches at any depth. The first match in the
        // walk's parent-first order wins.
        return ActiveObjects().FirstOrDefault(g => Named(g.transform, names, names.Length - 1));
    }

    static bool Named(Transform t, string[] names, int i) =>
        t != null && t.name == names[i] && (i == 0 || Named(t.parent, names, i - 1));

    /// <summary>Every active object of the loaded scenes, parents before their children.</summary>
    static IEnumerable<GameObject> ActiveObjects() => Active(Engine.Roots.Select(g => g.transform));

    static IEnumerable<GameObject> Active(IEnumerable<Transform> level) =>
        level.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t.gameObject));

    static void Look() {
        foreach (GameObject g in ActiveObjects()) {
            var parts = new List<string> { g.name };
            Vector3 p = g.transform.position;
            if (p.x != 0 || p.y != 0) parts.Add("at " + p);
            if (g.transform.localScale.x != 1) parts.Add("scale " + g.transform.localScale.x);
            if (g.GetComponent<Text>()) parts.Add("\"" + g.GetComponent<Text>().text + "\"");
            Image image = g.GetComponent<Image>();
            if (image) parts.Add((image.enabled ? "" : "hidden ") + (image.sprite ? "sprite " + image.sprite.name : "colour " + image.color));
            if (g.GetComponent<Toggle>()) parts.Add(g.GetComponent<Toggle>().isOn ? "on" : "off");
            if (g.GetComponent<Slider>()) parts.Add("value " + g.GetComponent<Slider>().value);
            if (g.GetComponent<Scrollbar>()) parts.Add("value " + g.GetComponent<Scrollbar>().value);
            if (g.GetComponent<AudioSource>()) parts.Add("volume " + g.GetComponent<AudioSource>().volume);
            if (g.GetComponent<GUITexture>()) parts.Add("colour " + g.GetComponent<GUITexture>().color);
            MobilePaint paint = g.GetComponent<MobilePaint>();
            if (paint) parts.Add("paint " + paint.paintColor + ", brush " + paint.brushSize + ", " + paint.drawMode);
            int depth = 0;
            for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
            Console.WriteLine(new string(' ', 2 * depth) + string.Join(" ", parts));
        }
    }
}
