/*
 * Fills the end screen's texts from the outcome and the counts it is given. Its two other methods
 * reload the game scene or the main menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour {
    public Text title;
    public Text info;
    public Text score;

    public void ShowText(bool win, int achievedScore, int maxScore, int aliensKilled) {
        string output;
        if (win) {
            output = "You repaired your ship!";
            title.text = "You won!...";
        }
        else {
            output = "You died!";
            title.text = "You lost!";
        }

        // There are three bands: under 5 kills, 5 to 19, and 20 or more. For example, 12 kills
        // appends " Solid 12 aliens killed..." to the outcome sentence.
        if (aliensKilled < 5) {
            output += " You killed only " + aliensKilled + " aliens??";
        }
        else if (aliensKilled < 20) {
            output += " Solid " + aliensKilled + " aliens killed...";
        }
        else {
            output += " Very nice! " + aliensKilled + " aliens killed.";
        }


        info.text = output;
        // With 3 of 4 repairs this shows "3/4 Repaired modules".
        score.text = achievedScore + "/" + maxScore + " Repaired modules";
    }

    public void PlayAgain() {
        Debug.Log("Again");
        SceneManager.LoadScene("Game");
    }

    public void LoadMainMenu() {
        Debug.Log("MM");
        SceneManager.LoadScene("MainMenu");
    }
}
