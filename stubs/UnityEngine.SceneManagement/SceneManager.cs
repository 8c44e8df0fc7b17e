// Stands in for the Unity engine's scene manager. The start registers the scenes as builders in
// build order; a load happens at the start of the next frame: the loaded scene's objects get
// OnDisable and are dropped, the builder makes the next scene's objects, and the active ones get
// Awake and OnEnable.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Action[] scenes = Array.Empty<Action>();
        private static int? pending;
        private static Scene active;

        /// <summary>
        /// Starts the engine afresh with these scenes: the next frame unloads what is loaded and
        /// loads the first one. Continuations of the earlier scenes' async code are never run.
        /// </summary>
        public static void Register(params Action[] builders)
        {
            scenes = builders;
            PlayerLoop.context = new PlayerLoop.MainThreadContext();
            Application.quitting = false;
            pending = 0;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending is not int index)
                return;
            pending = null;
            foreach (MonoBehaviour behaviour in PlayerLoop.Find<MonoBehaviour>().ToArray())
                behaviour.Send("OnDisable");
            PlayerLoop.objects.Clear();
            PlayerLoop.coroutines.Clear();
            active = new Scene { buildIndex = index };
            PlayerLoop.loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                PlayerLoop.loading = false;
            }
            foreach (GameObject root in PlayerLoop.objects.Where(obj => obj.transform.parent == null).ToArray())
                root.Activate();
        }
    }
}
