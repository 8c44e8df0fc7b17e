// Stands in for the Unity engine: the frame's real duration in seconds.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
