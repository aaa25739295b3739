// Stand-in for the Unity engine: frame time, advanced by EngineHost.RunFrame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }
}
