// Stand-in for Unity's Random, Input, Screen, SleepTimeout, Application and Debug, with host-settable state.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        // The int form excludes max; the float form can return max.
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Input
    {
        // The device tilt; the host sets it.
        public static Vector3 acceleration { get; set; }
    }

    public static class Screen
    {
        public static int width => 854;
        public static int height => 480;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        // The installed package and the save folder, as the host reports them.
        public static string identifier { get; set; }
        public static string persistentDataPath { get; set; } = ".";
        public static int targetFrameRate { get; set; }
        public static bool quitRequested;
        public static List<string> openedURLs = new List<string>();
        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => openedURLs.Add(url);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
        public static void LogWarning(object message) => System.Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => System.Console.Error.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
