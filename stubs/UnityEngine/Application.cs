// Stands in for the Unity engine: the running player. dataPath is the folder the program runs from.
using System;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool quitting;

        public static bool isEditor => false;

        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        public static void Quit()
        {
            quitting = true;
        }
    }
}
