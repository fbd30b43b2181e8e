// Stand-in for the on-screen touch control D.Dy (outside code): not the game's own code. With no touch screen
// here it reads the same axes and buttons as UnityEngine.Input.
using UnityEngine;

namespace D
{
    public static class Dy
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
        public static bool GetButton(string buttonName) => Input.GetButton(buttonName);
    }
}
