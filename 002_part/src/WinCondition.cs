/*
 * Tracks the match outcome and shared counters. bodyCount and milestone are static, so NPCs and
 * the UI read and update them without a reference. Check sets playerTwoWin when player one is
 * inactive or destroyed, and playerOneWin once ten bodies are counted; both can be true at once.
 */
using UnityEngine;

public class WinCondition : MonoBehaviour
{
    public GameObject playerOne;
    public bool playerOneWin;
    public bool playerTwoWin;

    private static int bodyCount = 0;


    public static int winConditionDeaths = 10;
    public bool finishGame;
    public string gameObjectNamePlayerOne;

    // atributo para asignar el hito en la musica
    public static int milestone = 1;

    void Start()
    {
        // Resets only milestone; bodyCount is cleared by ResetValues, which the menu calls when
        // returning.
        milestone = 1;
        this.gameObjectNamePlayerOne = playerOne.name;
    }

    public void Check()
    {
        this.finishGame = UpdateSomebodyWin();
    }

    public static void IncrementBodyCount() // a 10 mueren todos
    {
        bodyCount++;

        // Milestones change only on exact counts: 4 gives 2, 6 gives 3 and 8 gives 4; any other
        // count leaves milestone unchanged.
        if (bodyCount == 8) // Tercer hito del Audio
        {
            milestone = 4;
        }
        else if (bodyCount == 6) // Segundo Hito del audio
        {
            milestone = 3;
        }
        else if (bodyCount == 4)  // Primer hito en el audio
        {
            milestone = 2;
        }
    }

    public void TriggerWinScreen()
    {
        bodyCount = 0;
        milestone = 0;
    }

    public static void ResetValues()
    {
        bodyCount = 0;
        milestone = 0;
    }

    private bool UpdateSomebodyWin()
    {
        this.playerTwoWin = IsPlayerOneDead();
        this.playerOneWin = ReachedBodyCount();
        return playerOneWin || playerTwoWin;
    }
    
    private bool IsPlayerOneDead()
    {
        return IsGameObjectInactiveOrMissing();
    }

    private bool ReachedBodyCount()
    {
        return bodyCount >= WinCondition.winConditionDeaths;
    }

    private bool IsGameObjectInactiveOrMissing()
    {
        return playerOne == null || !playerOne.activeInHierarchy;
    }

    public static int GetBodyCount() // para que otro puedan usar el valor
    {
        return bodyCount;
    }

    private void UpdateMilestone()
    {
    }

}
