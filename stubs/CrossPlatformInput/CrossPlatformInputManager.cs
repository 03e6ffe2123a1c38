// Stand-in for Standard Assets' cross-platform input: a virtual button set down during one frame
// reads as down in the next.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static List<(string name, int frame)> pressed = new List<(string, int)>();

        public static void SetButtonDown(string name) => pressed.Add((name, Time.frameCount));
        public static bool GetButtonDown(string name) => pressed.Contains((name, Time.frameCount - 1));
    }
}
