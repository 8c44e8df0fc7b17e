// Stands in for the Unity engine: a 2D vector.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new(0, 0);

        public override string ToString()
        {
            return $"({x:F2}, {y:F2})";
        }
    }
}
