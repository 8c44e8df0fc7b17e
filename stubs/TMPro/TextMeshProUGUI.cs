// Stands in for the Unity engine's TextMeshPro: a text in the UI.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
