// Stands in for the Unity engine: an object's place in the scene and in its parent's tree. A
// child's position is its parent's position plus its local position.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new();

        [field: SerializeField] public Vector3 localPosition { get; set; }
        [field: SerializeField] public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        [field: SerializeField] public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }
    }
}
