// Stands in for the Unity engine: a script component, sent its messages (Awake, OnEnable, Start,
// Update, OnDisable, OnMouseDown) by name as the engine does.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo> messages = new();
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield now, then one step a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(routine);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        /// <summary>
        /// An exception in a message is logged and the frame goes on, as in the engine.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo method = messages.GetOrAdd((GetType(), message), key =>
                key.Item1.GetMethod(key.Item2, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes));
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
