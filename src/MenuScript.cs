/*
 * Sets up the menu buttons in Start: the start button loads the scene named GameScene, and the
 * quit button ends the application and then logs a message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    public Button StartButton;
    public Button QuitButton;
    void Start()
    {

        StartButton.onClick.AddListener(OnStartButtonClick);
        QuitButton.onClick.AddListener(OnQuitButtonClick);
    }

    public void OnStartButtonClick()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void OnQuitButtonClick()
    {
        Application.Quit();
        Debug.Log("The application has quit."); // Quit() only works in a build
    }
}
