// Stands in for the Unity engine: the screen's size in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1920;

        public static int height => 1080;
    }
}
