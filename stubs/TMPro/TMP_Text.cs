// Stands in for the Unity engine's TextMeshPro: a text, here only its state.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
        public Color color = Color.white;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
