// Stands in for the Unity engine: a rotation.
namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new() { w = 1 };
    }
}
