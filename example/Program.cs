/*
 * Parses the options into a data folder, seed, package id and test flag, sets up Application and
 * Random, then registers the Start and Garage scenes plus each distinct map scene, and loads the
 * first scene. After one launch frame it reads standard input line by line. Each command goes to
 * Run, which acts on live objects through Host and then steps one 1/40 s frame. Input ends at end
 * of stream, on "quit", or once Application.quitRequested is seen after a frame. Show prints the
 * active scene, visible texts, tappable buttons and sounds, and drains the played, ad and
 * opened-URL logs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the host's part. It registers the scenes, loads the first one and runs the game
// by typed commands, one a line, from standard input.
static class Program
{
    /// <summary>
    /// Each step lasts 0.025 s; wait converts seconds with it, so "wait 1" runs Math.Round(1 /
    /// 0.025) = 40 frames and "wait 0.01" rounds 0.4 down to none.
    /// </summary>
    const float Frame = 1 / 40f;
    /// <summary>
    /// Pointer position shared by down, drag and up: down sets it to the screen centre, each drag
    /// adds its delta, and up releases wherever the drags left it.
    /// </summary>
    static Vector2 pointer;

    static int Main(string[] args)
    {
        string data = "save", package = "com.real.traffic.racing.car.sun";
        int seed = 0;
        // Options that take a value read the next argument by advancing i, so the loop does not
        // see that value again.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data": data = args[++i]; break;
                case "--seed": seed = int.Parse(args[++i]); break;
                case "--package": package = args[++i]; break;
                case "--test": StartScene.isTest = true; break;
                // An unknown option prints the usage and ends with exit code 2 before anything is
                // set up.
                default: Console.Error.WriteLine("usage: example [--data DIR] [--seed N] [--test] [--package ID]"); return 2;
            }
        }
        Directory.CreateDirectory(data);
        // The folder is created first, then its full path becomes persistentDataPath, so saves
        // land under it even when --data is relative.
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.identifier = package;
        // Without --seed the seed is 0, so repeated runs draw the same random values.
        UnityEngine.Random.InitState(seed);

        Host.RegisterScene("Start", StartScene.Build);
        Host.RegisterScene("Garage", GarageScene.Build);
        var maps = (MapInfoConfigSheetSerializableSet)Resources.Load("MapInfoConfigSheetSerializableSet");
        // Distinct registers each scene name only once, even when several map configs share a
        // scene.
        foreach (string scene in maps.MapInfoConfigs.Select(m => m.scene_name).Distinct())
            Host.RegisterScene(scene, MapScene.Build);
        Host.LoadFirstScene();

        // The launch frame: Start runs here (the package check among them).
        if (!Frames(1)) return Quit();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces produce no empty words, so extra spacing does no harm.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without stepping a frame.
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            // This quit ends at once with 0 and prints nothing, unlike a quit the game asks for.
            if (w[0] == "quit") return 0;
            if (!Run(w)) return Quit();
        }
        return 0;
    }

    /// <summary>
    /// Prints "quit" so the output shows that the game itself asked to stop.
    /// </summary>
    static int Quit()
    {
        Console.WriteLine("quit");
        return 0;
    }

    // Runs one command; false once the game asked to quit. Each input command is followed by one
    // frame, as a tap in Unity lands within a frame whose end applies Destroy and scene loads.
    static bool Run(string[] w)
    {
        try
        {
            switch (w[0])
            {
                case "show": Show(); return true;
                // wait returns its frames' result directly and gets no extra frame; "wait 0.5"
                // runs exactly 20.
                case "wait": return Frames((int)Math.Round(F(w[1]) / Frame));
                case "tilt":
                    Vector3 a = Input.acceleration;
                    // Only x changes; y and z keep their previous values.
                    Input.acceleration = new Vector3(F(w[1]), a.y, a.z);
                    break;
                case "focus": Host.Focus(w[1] == "on"); break;
                case "tap":
                    Button b = Find(w[1])?.GetComponent<Button>();
                    // A missing, disabled or hidden button prints an error and returns without
                    // stepping a frame.
                    if (b == null || !Tappable(b)) { Console.WriteLine("error: no button " + w[1]); return true; }
                    b.onClick.Invoke();
                    break;
                case "pick":
                    Dropdown d = Find(w[1])?.GetComponent<Dropdown>();
                    if (d == null) { Console.WriteLine("error: no dropdown " + w[1]); return true; }
                    d.value = int.Parse(w[2]);
                    break;
                case "down":
                case "up":
                case "drag":
                    GameObject go = Find(w[1]);
                    if (go == null) { Console.WriteLine("error: no object " + w[1]); return true; }
                    if (w[0] == "down")
                    {
                        // Each press starts at the screen centre, so later drags move relative to
                        // that point.
                        pointer = new Vector2(Screen.width / 2f, Screen.height / 2f);
                        Host.PointerDown(go, pointer);
                    }
                    else if (w[0] == "up") Host.PointerUp(go, pointer);
                    else
                    {
                        Vector2 delta = new Vector2(F(w[2]), F(w[3]));
                        pointer += delta;
                        Host.Drag(go, pointer, delta);
                    }
                    break;
                default: Console.WriteLine("error: unknown command " + w[0]); return true;
            }
        }
        catch (IndexOutOfRangeException) { Console.WriteLine("error: missing argument to " + w[0]); return true; }
        catch (FormatException) { Console.WriteLine("error: bad number in " + string.Join(" ", w)); return true; }
        // Only a command that reaches here steps a frame; the errors above do not.
        return Frames(1);
    }

    /// <summary>
    /// Invariant culture reads "0.5" as a half whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Steps the loop; false as soon as the game asked to quit.
    static bool Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Host.Step(Frame);
            // This check runs after every step, so a quit in the middle of a long wait stops it at
            // once.
            if (Application.quitRequested) return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the first active object with that exact name, in LiveObjects order; inactive objects
    /// with the same name are skipped.
    /// </summary>
    static GameObject Find(string name) =>
        Host.LiveObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    static bool Tappable(Button b) => b.interactable && b.enabled && b.gameObject.activeInHierarchy;

    static void Show()
    {
        Console.WriteLine("[scene] " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // This list is taken once, so the three listings below all see the same objects.
        var live = Host.LiveObjects.Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject g in live)
        {
            Text t = g.GetComponent<Text>();
            if (t != null && t.enabled) Console.WriteLine(g.name + ": " + t.text);
        }
        foreach (GameObject g in live)
        {
            Button b = g.GetComponent<Button>();
            if (b != null && Tappable(b)) Console.WriteLine("[button] " + g.name);
        }
        foreach (GameObject g in live)
            foreach (AudioSource s in g.GetComponents<AudioSource>())
                if (s.enabled && s.isPlaying && s.clip != null) Console.WriteLine("[playing] " + s.clip.name);
        // List clears each log after printing it, so each show reports only what happened since
        // the previous one.
        List("[played] ", AudioSource.played);
        List("[ad] ", AdLog.shown);
        List("[opened] ", Application.openedURLs);
    }

    static void List(string tag, List<string> items)
    {
        foreach (string s in items) Console.WriteLine(tag + s);
        items.Clear();
    }
}
