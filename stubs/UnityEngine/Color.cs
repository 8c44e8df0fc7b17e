// Stands in for the Unity engine: an RGBA colour with 0..1 channels.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new(1, 0, 0);

        public static Color green => new(0, 1, 0);

        public static Color black => new(0, 0, 0);

        public static Color white => new(1, 1, 1);
    }
}
