// Stands in for the Unity engine's Input System: the actions that are enabled now.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        internal static readonly List<InputAction> enabledActions = new();

        public static List<InputAction> ListEnabledActions()
        {
            return new List<InputAction>(enabledActions);
        }
    }
}
