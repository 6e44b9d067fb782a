// Stand-in for the Unity engine (UnityEngine): input, time, logging, the application and the
// inspector attributes. The player sets the input. Nothing here is the engine's own code.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Input
    {
        private static bool[] held = new bool[3];
        private static bool[] heldBefore = new bool[3];
        private static float scroll;

        public static Vector3 mousePosition { get; set; }

        /// <summary>The player's input for the next frame: buttons 0 left, 1 right, 2 middle.</summary>
        public static void SetMouse(Vector3 position, bool[] buttons, float scrollWheel)
        {
            mousePosition = position;
            heldBefore = held;
            held = buttons;
            scroll = scrollWheel;
        }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !heldBefore[button];
        public static bool GetMouseButtonUp(int button) => !held[button] && heldBefore[button];

        public static float GetAxis(string axisName)
        {
            // Any other axis reads 0 here, while Unity reads the axes its Input Manager defines.
            return axisName == "Mouse ScrollWheel" ? scroll : 0f;
        }
    }

    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// Wall-clock seconds that change within a frame, while Unity's Time.time stays the same
        /// for the whole frame.
        /// </summary>
        public static float time => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        public static bool quitRequested { get; set; }

        /// <summary>UNITY_PERSISTENT_DATA_PATH, else a WorldGen folder in the user's data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "WorldGen");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            // Only sets the flag that Player.Main checks, while Unity's player closes.
            quitRequested = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
