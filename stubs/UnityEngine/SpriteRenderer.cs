// Stands in for the Unity engine: draws a sprite, here only its state.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }
}
