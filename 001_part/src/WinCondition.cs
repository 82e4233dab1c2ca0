using UnityEngine;
using UnityEngine.SceneManagement;


public class WinCondition : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads and is shared by every WinCondition instance.
    /// </summary>
    public static int winConditionDeaths = 0;
    public static int milestone = 1;
    public GameObject playerOne;
    public string gameObjectNamePlayerOne;
    public bool playerOneWin;
    public bool playerTwoWin;
    public bool finishGame;

    //a function  that checks if the object named gameObjectNamePlayerOne is gone
    public void Check()
    {
        // Find only returns active objects, so a player deactivated by KillPlayer is not found
        // here.
        GameObject go = GameObject.Find(gameObjectNamePlayerOne);
        if (go == null)
        {
            TriggerWinScreen();
        }
    }

    // This method should be called for every NPC when it is hit 
    public static void IncrementBodyCount()
    {
        winConditionDeaths = winConditionDeaths + 1;
    }
    public void TriggerWinScreen()
    {
        playerTwoWin = true;
        finishGame = true;

    }

    // Reset values
    public static void ResetValues()
    {
        // Only the death count is cleared; milestone keeps its value.
        winConditionDeaths = 0;
    }

    // for debug purposes
    public static int GetBodyCount()
    {
        return winConditionDeaths;
    }

}
