// Stands in for the Unity engine's TextMeshPro: a text in the world, on the map.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
