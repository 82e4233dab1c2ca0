/*
 * Runs one match. On start it collects the patrols children tagged PatrolPoint, waits three
 * seconds, hides the timer panel and places the player at a random point. Only after that does
 * Update poll the WinCondition each frame. Once a side has won, it sets milestone to 5, which
 * stops MusicController's loop, and shows the menu with the winner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public WinCondition win;
    public GameObject menuGameObject;
    public MainMenu menu;
    public GameObject timerPanel;
    public GameObject player;
    public GameObject patrols;

    /// <summary>
    /// Stays false during the three-second countdown, so no win check runs before the player has
    /// been placed.
    /// </summary>
    private bool gameStarted = false;
    private List<GameObject> _patrolPoints = new List<GameObject>();

    private void Start()
    {
        _patrolPoints = GetAllPatrolPoints();
        menu = menuGameObject.GetComponent<MainMenu>();

        if (menu == null)
        {
            Debug.LogError("MainMenu script no se encuentra en el objeto asignado.");
        }

        StartCoroutine(InitGame());
    }

    private IEnumerator InitGame()
    {
        yield return new WaitForSeconds(3f);
        timerPanel.SetActive(false);

        player.transform.position = PickRandomPatrolPoint().transform.position;
        player.SetActive(true);

        gameStarted = true;
    }

    private GameObject PickRandomPatrolPoint()
    {
        // Random.Range with int bounds excludes the upper bound, so with 4 points the index is 0
        // to 3.
        int randomIndex = UnityEngine.Random.Range(0, _patrolPoints.Count);
        return _patrolPoints[randomIndex];
    }

    private List<GameObject> GetAllPatrolPoints()
    {
        List<GameObject> points = new List<GameObject>();

        foreach (Transform child in patrols.transform)
        {
            if (child.CompareTag("PatrolPoint"))
            {
                points.Add(child.gameObject);
            }
        }

        return points;
    }

    private void Update()
    {
        if (!gameStarted)
            return;

        win.Check();

        if (win.finishGame)
        {
            WinCondition.milestone = 5;
            menuGameObject.SetActive(true);
            menu.SetFinishGame(win.playerOneWin, win.playerTwoWin);
        }
    }
}
