// Stands in for the Unity engine: draws a line through its points, here only its state. Each
// renderer's material is its own, as the engine makes it on first use.
using System;

namespace UnityEngine
{
    public class LineRenderer : Component
    {
        private Material instance;
        private Vector3[] points = Array.Empty<Vector3>();
        public int positionCount;

        public Material material => instance ??= new Material { name = "Line" };

        public void SetPositions(Vector3[] positions)
        {
            points = positions[..positionCount];
        }

        public Vector3 GetPosition(int index)
        {
            return points[index];
        }
    }
}
