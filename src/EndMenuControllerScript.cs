/*
 * End-of-game menu actions: reload scene 0, quit the application, or save the map's JSON to a
 * file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMenuControllerScript : MonoBehaviour
{
    [SerializeField] private MapData MapDataHolder;
    
    public void BackToMainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    
    public void SerializeMap()
    {
        // The timestamp has one-second precision, so two saves within the same second write to the
        // same file, and the second overwrites the first.
        string filePath = FilePathManager.GetPath()+$"/Maps/map{DateTime.Now:yyyyMMdd_HHmmss}.json";
        File.WriteAllText(filePath, MapDataHolder.jsonData);
        Debug.Log("data saved to "+filePath);
    }
}
