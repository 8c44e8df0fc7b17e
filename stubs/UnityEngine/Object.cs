// Stands in for the Unity engine: UnityEngine.Object, the base of scene objects and assets, with
// Instantiate and FindObjectsOfType.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return GameObject.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return GameObject.Clone(original, parent, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return GameObject.Clone(original, null, (position, rotation));
        }

        /// <summary>
        /// The components of type T on the active objects of the loaded scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return PlayerLoop.Find<T>().ToArray();
        }
    }
}
