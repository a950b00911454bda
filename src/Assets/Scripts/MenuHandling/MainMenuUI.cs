/*
 * Main menu button handlers that load the game scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUI : MonoBehaviour
{
    public void Play() {
        SceneManager.LoadScene("Game");
    }

    public void Exit() {
        Application.Quit();
    }
}
