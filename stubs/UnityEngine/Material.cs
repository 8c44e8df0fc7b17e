// Stands in for the Unity engine: a blank, named material.
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture2D mainTexture;
    }
}
