// Stands in for the Unity engine's Input System: an action that a device drives. Hold and Release
// are the device: holding starts and performs the action with its value, releasing cancels it.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private object value;

        public InputAction(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            InputSystem.enabledActions.Add(this);
        }

        public void Disable()
        {
            InputSystem.enabledActions.Remove(this);
        }

        public void Hold(object value)
        {
            this.value = value;
            started?.Invoke(new CallbackContext(this));
            performed?.Invoke(new CallbackContext(this));
        }

        public void Release()
        {
            value = null;
            canceled?.Invoke(new CallbackContext(this));
        }

        public readonly struct CallbackContext
        {
            private readonly InputAction action;

            internal CallbackContext(InputAction action)
            {
                this.action = action;
            }

            public TValue ReadValue<TValue>()
            {
                return (TValue)action.value;
            }
        }
    }
}
