/*
 * Gives the tests static access to the running scene's controllers and the save profile, plus
 * helpers to find levels, prefabs and spawned objects. Load must come first in every test because
 * the state it resets is static: it zeroes the horizontal axis and fire button, restores the time
 * scale, seeds the random generator and gives each call its own new temporary save folder. Tests
 * run one at a time for the same reason.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shortcuts to the running scene; Load resets keys, time, save folder and seed first.</summary>
static class G {
    public static cGameController Game => cGameController.instance;
    public static cGUI Gui => cGUI.instance;
    public static cLevelsController Levels => cLevelsController.instance;
    public static cPlayer Player => cPlayer.instance;
    public static cLevel Play => Levels.AccualPlayLevel;
    public static GameSave.Profile Profile => GameSave.GameSave.profile;

    public static void Load(string scene = "game", int seed = 7) {
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Fire1", false);
        Time.timeScale = 1;
        // A new GUID per call keeps one test's saved profile from being read by the next.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    public static cLevel Level(int i) => Levels.ListOfLevels[i].GetComponent<cLevel>();
    /// <summary>
    /// Returns the index of the first level that has a boss carrying a T component, or -1 if none
    /// does.
    /// </summary>
    public static int LevelWith<T>() => Levels.ListOfLevels.FindIndex(l => l.GetComponent<cLevel>().Boss.Exists(b => b.Boss.GetComponent<T>() != null));
    /// <summary>
    /// Prefabs are looked up as siblings of the first level under its parent.
    /// </summary>
    public static GameObject Prefab(string name) => Levels.ListOfLevels[0].transform.parent.Find(name).gameObject;
    public static GameObject Put(string prefab, Vector3 at) => UnityEngine.Object.Instantiate(Prefab(prefab), at, Quaternion.identity);
    /// <summary>
    /// Running 0.05 s after spawning at the player gives the pickup frames in which to take effect.
    /// </summary>
    public static void Pick(string prefab) { Put(prefab, Player.transform.position); Engine.Run(0.05f); }
    public static T[] All<T>() => Engine.Objects().Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    /// <summary>
    /// Counts only instantiated copies, which carry the "(Clone)" suffix, so the prefab itself is
    /// not counted.
    /// </summary>
    public static int Named(string name) => Engine.Objects().Count(g => g.name == name + "(Clone)");
    public static int Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    public static void KillAll() { foreach (cEnemy e in All<cEnemy>()) e.hit(999999); }
    /// <summary>
    /// Hidden level text reads as empty, so Until can wait for the label to actually appear.
    /// </summary>
    public static string LevelText => Gui.LevelNameText.gameObject.activeSelf ? Gui.LevelNameText.text : "";
    public static string SavedFile => Path.Combine(Application.persistentDataPath, "profile.json");

    public static bool Until(Func<bool> done, float seconds) {
        // At 60 frames a second, 3 seconds allows up to 180 frames, stopping early once done
        // holds; done is checked once more for the result.
        for (int i = (int)(seconds * 60); i > 0 && !done(); i--) Engine.Frame();
        return done();
    }
}
