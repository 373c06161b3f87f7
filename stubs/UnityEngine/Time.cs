// Stand-in for Unity's Time: virtual time that moves only when the host steps a frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        // Inside FixedUpdate, as in Unity, deltaTime is the fixed step.
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : Engine.dt;
        public static float unscaledDeltaTime => Engine.udt;
        public static float unscaledTime => (float)Engine.unscaledTime;
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }
}
