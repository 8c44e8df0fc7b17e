// Stands in for the Unity engine: a UI button; a click invokes onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick = new();
    }
}
