/*
 * Runs a round as one coroutine. It shows the menu and clears the win flag, waits five seconds,
 * then enables the timer panel, the direct patrol children and the player. It then polls the
 * WinCondition until that reports a finished game. The result goes to MainMenu for the winner text
 * and is stored as Won or Lost, which ends both loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum GameState
{
    Start,
    Playing,
    Won,
    Lost
}
public class GameController : MonoBehaviour
{
    GameState gameState;
    public WinCondition win;
    public GameObject menuGameObject;
    public MainMenu menu;
    public GameObject timerPanel;

    public GameObject player;
    public GameObject patrols;

    IEnumerator Start()
    {
        while (gameState != GameState.Won && gameState != GameState.Lost)
        {
            gameState = GameState.Start;
            DisplayStart();

            // The menu stays up for five seconds before play begins.
            yield return new WaitForSeconds(5f);

            gameState = GameState.Playing;

            StartGame();

            // Checks the win every 0.01 seconds and only leaves once gameState is no longer Playing.
            while (gameState == GameState.Playing)
            {
                win.Check();
                if (win.finishGame)
                {
                    menu.SetFinishGame(win.playerOneWin, win.playerTwoWin);
                    // Won only when playerOneWin is set, otherwise Lost; either value ends the
                    // inner and outer loops.
                    gameState = win.playerOneWin ? GameState.Won : GameState.Lost;
                }
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    private void DisplayStart()
    {
        StartMainMenu();
        // Cleared when the round starts, so no earlier result ends it at once.
        win.finishGame = false;
    }

    private void StartMainMenu()
    {
        menuGameObject.SetActive(true);
    }

    private void StartGame()
    {
        Debug.Log("round started");

        timerPanel.SetActive(true);
        // Only the direct children of patrols are enabled; deeper descendants keep their own
        // active state.
        foreach (Transform child in patrols.transform)
        {
            child.gameObject.SetActive(true);
        }
        player.SetActive(true);
    }
}
