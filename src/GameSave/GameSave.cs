using System.IO;
using UnityEngine;

namespace GameSave
{
    /// <summary>
    /// Loads the player's profile from profile.json in Application.persistentDataPath on first use
    /// and writes it back on SaveProfile.
    /// </summary>
    public class GameSave
    {
        public static GameSave instance = new GameSave();

        private static Profile loadedProfile;
        private static string loadedPath;

        /// <summary>
        /// Read again when persistentDataPath points somewhere else than the cached profile's file.
        /// No file gives a new profile with the default settings.
        /// </summary>
        public static Profile profile
        {
            get
            {
                string path = ProfilePath();
                if (loadedProfile == null || loadedPath != path)
                {
                    loadedPath = path;
                    loadedProfile = File.Exists(path) ? JsonUtility.FromJson<Profile>(File.ReadAllText(path)) : new Profile();
                }
                return loadedProfile;
            }
        }

        public void SaveProfile()
        {
            string json = JsonUtility.ToJson(profile);
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllText(loadedPath, json);
        }

        private static string ProfilePath()
        {
            return Path.Combine(Application.persistentDataPath, "profile.json");
        }
    }
}
