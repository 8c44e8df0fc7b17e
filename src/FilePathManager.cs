/*
 * Returns the StreamingAssets folder path, the base for the config, log and stats files.
 */
using UnityEngine;

public class FilePathManager
{
    public static string GetPath()
    {
        if (Application.isEditor)
        {
            return Application.streamingAssetsPath; // Only works in editor
        }
        return Application.dataPath + "/StreamingAssets";
    }
}
