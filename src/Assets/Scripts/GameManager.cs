/*
 * Holds the match state: it counts living players and killed aliens. The game ends either in a
 * win, when the mothership reports it is repaired, or in a loss, when the last player dies. Both
 * endings pass the repair and kill counts to GameOverUI, swap the UI and set gamePaused, which
 * Enemy, EnemyHandler and Player check to stop acting.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public GameObject motherShip;
    public int playersAlive = 2;
    private int aliensKilled = 0;
    public GameObject GOUI;
    public GameObject GameUI;
    public bool gamePaused = false;
    public GameObject end;
    public GameObject p1;
    public GameObject p2;

    public void KillPlayer() {
        Debug.Log("Killing player");
        playersAlive -= 1;
        // With playersAlive starting at 2, the second KillPlayer call brings it to 0 and ends the
        // game.
        if (playersAlive <= 0) {
            GameOver();
        }
    }

    public void KillAlien() {
        aliensKilled += 1;
    }

    public int GetAliensKilled() {
        return aliensKilled;
    }

    public void FinishShip() {
        Success();
    }

    public GameObject GetMotherShip() {
        return motherShip;
    }

    private void Success() {
        Debug.Log("Success");
        MotherShip ms = motherShip.GetComponent<MotherShip>();
        GOUI.GetComponent<GameOverUI>().ShowText(true, ms.GetRepairs(), ms.GetMaxRepairs(), aliensKilled);
        End(true);
    }

    private void GameOver() {
        Debug.Log("GameOver");
        MotherShip ms = motherShip.GetComponent<MotherShip>();
        GOUI.GetComponent<GameOverUI>().ShowText(false, ms.GetRepairs(), ms.GetMaxRepairs(), aliensKilled);
        End(false);
    }

    private void End(bool win) {
        GOUI.SetActive(true);
        GameUI.SetActive(false);
        gamePaused = true;

        // Only a win hides both players and the ship and starts the end object's animation.
        if (win) {
            p1.SetActive(false);
            p2.SetActive(false);
            motherShip.SetActive(false);

            end.SetActive(true);
            end.GetComponent<Animator>().SetBool("isEnd", true);
        }
    }

    public bool IsGamePaused() {
        return gamePaused;
    }
}
