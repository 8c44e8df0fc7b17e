// Stands in for the Unity engine's float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Sqrt(float f)
        {
            return MathF.Sqrt(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            // Math.Clamp throws when min exceeds max; Unity's Mathf.Clamp does not.
            return Math.Clamp(value, min, max);
        }

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }
}
