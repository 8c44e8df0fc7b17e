// Stands in for the Unity engine: a blank, named sprite.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
