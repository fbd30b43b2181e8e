/*
 * Drives the game from a console. Main sends each typed line to Execute and prints either the text
 * it returns or, when it returns null, the screen diff from Changes. Execute turns commands into
 * Input axes and buttons, frame steps through Engine, scene loads and the cGUI panel buttons.
 * Changes compares the screen with the snapshot it saved in shown on its previous call, so each
 * report holds only what changed since the last one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using A;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads "game" and plays it from typed commands, one a line,
/// printing after each the texts of the screen that changed. The save folder is the first
/// argument or SHOOTER_SAVE_DIR, else the stand-in's Application.persistentDataPath.
/// </summary>
public static class Program {
    public const string Help = "commands: press left|right|fire, release left|right|fire, run SECONDS, look, " +
        "click pick GUN|buy|close|rankup|retry|quit, type NAME, load game|menu, quit";

    /// <summary>
    /// The last snapshot taken by Changes, keyed by object name, or by the parent's name for texts
    /// named "Value"; each call replaces it whole.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main(string[] args) {
        string save = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SHOOTER_SAVE_DIR");
        // An empty argument or variable keeps the default folder.
        if (!string.IsNullOrEmpty(save)) {
            Application.persistentDataPath = save;
        }
        Console.WriteLine(Help);
        Scenes.Register();
        SceneManager.LoadScene("game");
        // One frame is stepped first, so the first report shows the scene after it has run once.
        Engine.Frame();
        Console.Write(Changes());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            string error = Execute(line.Trim());
            Console.Write(error ?? Changes());
        }
    }

    /// <summary>Runs one command; returns what it printed, or null when the changes are still to be
    /// printed.</summary>
    public static string Execute(string line) {
        // The split keeps at most three parts, so everything after "click pick" stays in w[2].
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) {
            return null;
        }
        if ((w[0] == "press" || w[0] == "release") && w.Length == 2) {
            bool down = w[0] == "press";
            if (w[1] == "fire") {
                Input.SetButton("Fire1", down);
            } else if (w[1] == "left" || w[1] == "right") {
                // Left gives -1 and right gives 1. Releasing either sets 0, so it also stops a
                // move the other key started.
                Input.SetAxis("Horizontal", down ? (w[1] == "left" ? -1 : 1) : 0);
            } else {
                return Help + "\n";
            }
        } else if (w[0] == "run" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
            // Frame by frame, so texts that show only for a while are seen too.
            string output = "";
            // If FrameLength were 0.02, "run 1" would step 50 frames. A time that rounds to zero
            // frames, or a negative time, steps none. The diff is taken after every frame.
            for (int i = (int)Math.Round(seconds / Engine.FrameLength); i > 0; i--) {
                Engine.Frame();
                output += Changes();
            }
            return output;
        } else if (w[0] == "look") {
            return Look();
        } else if (w[0] == "type" && w.Length > 1 && cGUI.instance != null) {
            // The line is trimmed and starts with "type", so index 5 lies past its first space;
            // Trim drops any extra spaces, and the name keeps spaces inside it.
            cGUI.instance.GameOver.nickname.text = line.Substring(5).Trim();
        } else if (w[0] == "load" && w.Length == 2 && (w[1] == "game" || w[1] == "menu")) {
            SceneManager.LoadScene(w[1]);
            Engine.Frame();
        } else if (w[0] == "click" && w.Length > 1 && cGUI.instance != null) {
            return Click(w[1], w.Length > 2 ? w[2] : "");
        } else {
            return Help + "\n";
        }
        // Null tells Main to print the diff from Changes.
        return null;
    }

    // The buttons of the panels, as their clicks call the game.
    static string Click(string button, string arg) {
        cGUI gui = cGUI.instance;
        // A button only works while its panel is active. The gun name is parsed without regard to
        // case.
        if (button == "pick" && gui.ShopPanel.activeSelf && Enum.TryParse(arg, true, out eGun gun)) {
            gui.SelectGun(gun);
        } else if (button == "buy" && gui.ShopPanel.activeSelf) {
            gui.BuyGun();
        } else if (button == "close" && gui.ShopPanel.activeSelf) {
            gui.CloseShopButton();
        } else if (button == "rankup" && gui.RankUpPanel.activeSelf) {
            gui.RankUpButton();
        } else if (button == "retry" && gui.GameOverPanel.activeSelf) {
            gui.GameOver.Retry();
            // A frame is stepped after Retry, as after Quit, so their effects reach the diff.
            Engine.Frame();
        } else if (button == "quit" && gui.GameOverPanel.activeSelf) {
            gui.GameOver.Quit();
            Engine.Frame();
        } else {
            return "no such button on the screen\n";
        }
        return null;
    }

    /// <summary>The texts on screen and the open panels that changed since the last call.</summary>
    public static string Changes() {
        var now = new Dictionary<string, string>();
        foreach (GameObject g in Engine.Objects()) {
            Text t = g.GetComponent<Text>();
            Slider slider = g.GetComponent<Slider>();
            // Texts named "Value" are listed under their parent's name. When two objects share a
            // key, the one enumerated later wins.
            string key = t != null && g.name == "Value" ? g.transform.parent.name : g.name;
            if (t != null) {
                now[key] = t.text.Replace("\n", " | ");
            } else if (slider != null) {
                now[key] = slider.value.ToString("F0", CultureInfo.InvariantCulture) + " / " + slider.maxValue.ToString("F0", CultureInfo.InvariantCulture);
            } else if (g.name.EndsWith("Panel")) {
                now[key] = "open";
            } else if (g.transform.parent != null && g.transform.parent.name == "Canvas") {
                now[key] = "shown";
            }
        }
        string output = "";
        foreach (var pair in now) {
            // New or changed entries are printed. A key that has gone prints "closed" if its value
            // was "open", otherwise "hidden".
            if (!shown.TryGetValue(pair.Key, out string old) || old != pair.Value) {
                output += pair.Key + ": " + pair.Value + "\n";
            }
        }
        foreach (var pair in shown) {
            if (!now.ContainsKey(pair.Key)) {
                output += pair.Key + (pair.Value == "open" ? ": closed\n" : ": hidden\n");
            }
        }
        shown = now;
        return output;
    }

    // What a player sees of the field: the ship and what flies around it.
    static string Look() {
        string output = "";
        foreach (GameObject g in Engine.Objects()) {
            if (g.tag == "Player" || g.tag == "Enemy" || g.tag == "Boss" || g.tag == "BigBoss" || g.tag == "Drop Item" || g.tag == "Asteroid") {
                Vector3 p = g.transform.position;
                // "(Clone)" is removed from the names of instantiated copies, and positions are
                // printed with one decimal.
                output += string.Format(CultureInfo.InvariantCulture, "{0} ({1}) at {2:F1}, {3:F1}\n", g.name.Replace("(Clone)", ""), g.tag, p.x, p.y);
            }
        }
        return output;
    }
}
