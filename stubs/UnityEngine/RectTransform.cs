// Stands in for the Unity engine: the transform of a UI object, with its size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        [field: SerializeField] public Vector2 sizeDelta { get; set; }
    }
}
