/*
 * Button handlers that load scenes by name or quit the application. SetFinishGame writes the
 * winner text from GameController's result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{
    public TextMeshProUGUI winnerText;
    public void StartGame()
    {
        SceneManager.LoadScene("Tutorial");

    }
    public void Tutorial()
    {
        SceneManager.LoadScene("TutorialNew");
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void ReturnToMainMenu()
    {
        // Static fields outlive scene loads, so the counters are set back here.
        SceneManager.LoadScene("Menu");
        // Resetting Reference Values
        WinCondition.winConditionDeaths = 0;
        WinCondition.milestone = 1;
    }
    public void SetFinishGame(bool playerOneWin, bool playerTwoWin)
    {
        // Any false playerOneWin shows the player two text; playerTwoWin is not read.
        if (playerOneWin)
        {
            winnerText.text = "Player One Wins!";
        }
        else
        {
            winnerText.text = "Player Two Wins!";
        }
    }
}
