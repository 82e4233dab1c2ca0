/*
 * Menu buttons play the attached click sound and move between scenes by build index offset: the
 * game sits one after the menu and the tutorial two after it. ReturnToMainMenu clears
 * WinCondition's static counters before stepping back one index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    private AudioSource audioSrc;
    public TextMeshProUGUI winnerText;

    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
    }

    public void StartGame()
    {
        playSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Tutorial()
    {
        playSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
    }

    public void QuitGame()
    {
        playSound();
        Application.Quit();
    }

    public void ReturnToMainMenu()
    {
        playSound();
        WinCondition.ResetValues();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void SetFinishGame(bool playerOneWin, bool playerTwoWin)
    {
        // A player one win takes precedence if both flags are set; if neither is set, the text is
        // left unchanged.
        if (playerOneWin)
        {
            winnerText.text = "Rejoice, nobody can stop Killjoy. Player 1 win.";
        } else if (playerTwoWin)
        {
            winnerText.text = "Killjoy has been eliminated. Player 2 win.";
        }
    }

    private void playSound() {
        audioSrc.Play();
    }
}
