/*
 * Serializable options whose constructor sets defaults: FPS 60, GraphLevel 0, Control 2, showFPS
 * false.
 */
using UnityEngine;
using GameSave;

namespace GameSave
{
    [System.Serializable]
    public class Settings
    {
        public int FPS;
        public int GraphLevel;
        public int Control;
        public bool showFPS;

        public Settings()
        {
            FPS = 60;
            GraphLevel = 0;
            Control = 2;
            showFPS = false;
        }
    }
}
