// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): not the game's own code. Scenes are engine
// files; here the host registers for each name the code that builds that scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Destroys every object of the running scene and builds the named one (at the end of the frame
        /// when called during one).</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
