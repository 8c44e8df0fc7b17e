// Stands in for the Unity engine: a blank, named texture.
namespace UnityEngine
{
    public class Texture2D : Object
    {
    }
}
