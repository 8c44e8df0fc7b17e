/*
 * Toggles or hides a menu panel and quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonQuitMenuScript : MonoBehaviour
{
    [SerializeField] GameObject panel;
    public void MenuButtonClick()
    {
        panel.SetActive(!panel.activeSelf);
    }

    public void QuitGame()
    {
        // Has no effect when run inside the Unity editor.
        Application.Quit();
    }

    public void MenuQuit()
    {
        panel.SetActive(false);
    }
}
