// Stands in for the Unity engine's player loop: one call is one frame. It loads a scene that was
// asked for, sends Start and Update, steps coroutines and runs the continuations that async code
// posted to the main thread's SynchronizationContext.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<IEnumerator> coroutines = new();
        internal static MainThreadContext context = new();
        internal static bool loading;
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static float lastFrame;

        /// <summary>
        /// Runs one frame on the calling thread; false once Application.Quit was called.
        /// </summary>
        public static bool Frame()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                float now = (float)clock.Elapsed.TotalSeconds;
                // Uses real elapsed time with no cap here, unlike Unity, which limits deltaTime to
                // Time.maximumDeltaTime.
                Time.deltaTime = now - lastFrame;
                lastFrame = now;
                SceneManager.LoadPending();
                foreach (MonoBehaviour behaviour in Find<MonoBehaviour>().Where(behaviour => behaviour.awoken && !behaviour.started).ToArray())
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                foreach (MonoBehaviour behaviour in Find<MonoBehaviour>().Where(behaviour => behaviour.started).ToArray())
                    behaviour.Send("Update");
                // Routines are kept without their owner, so deactivating its object does not stop
                // them here, unlike Unity.
                foreach (IEnumerator routine in coroutines.ToArray())
                {
                    // Whatever a routine yields, it resumes on the next frame here, while Unity
                    // waits on yield instructions such as WaitForSeconds.
                    if (!Step(routine))
                        coroutines.Remove(routine);
                }
                context.Pump();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            return !Application.quitting;
        }

        internal static IEnumerable<T> Find<T>()
        {
            return objects.ToArray().Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<T>());
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine))
                coroutines.Add(routine);
        }

        private static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Queues what async code posts and runs it between frames; an exception is logged.
        /// </summary>
        internal sealed class MainThreadContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new();

            public override void Post(SendOrPostCallback d, object state)
            {
                posted.Enqueue((d, state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            public void Pump()
            {
                for (int count = posted.Count; count > 0 && posted.TryDequeue(out var item); count--)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
