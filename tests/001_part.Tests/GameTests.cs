/*
 * Runs the first part's scenes through typed Session commands and checks the exact lines they
 * print. StartRound brings a round to the point where its objects are shown, and most tests begin
 * there. WinCondition's static count and milestone carry over between tests. The Session
 * constructor resets only the count, so tests that depend on the milestone set it themselves.
 */
using UnityEngine;
using Xunit;

/// <summary>Plays the jobs with typed commands and reads what they print.</summary>
public class GameTests : Session
{
    /// <summary>
    /// Goes from the menu through the tutorial into the round, then waits 5.02 s, just past the
    /// five-second delay that tests below measure at 4.98 and 5.02.
    /// </summary>
    string StartRound() => Play("send MainMenu StartGame", "send Tutorial StartGame", "wait 5.02");

    [Fact]
    public void MenuButtonsLoadTheirScenesQuitAndReset()
    {
        Assert.EndsWith("scene Tutorial loaded\n", Play("send MainMenu StartGame"));
        // Restarts the scenes so the next button is pressed from the menu again.
        Scenes.Begin();
        Assert.EndsWith("scene TutorialNew loaded\n", Play("send MainMenu Tutorial"));
        Scenes.Begin();
        Assert.EndsWith("quit\n", Play("send MainMenu QuitGame"));
        Scenes.Begin();
        // Nonzero values make the reset by ReturnToMainMenu visible: deaths 3 becomes 0 and
        // milestone 4 becomes 1.
        WinCondition.winConditionDeaths = 3;
        WinCondition.milestone = 4;
        Assert.EndsWith("scene Menu loaded\n", Play("send MainMenu ReturnToMainMenu"));
        Assert.Equal((0, 1), (WinCondition.winConditionDeaths, WinCondition.milestone));
    }

    [Fact]
    public void TutorialArrowFallsInWorldSpaceThenHides()
    {
        // Half a second after RemoveArrow, the arrow has no parent and has fallen to a world y
        // between -2 and -1.
        Play("send MainMenu StartGame", "send Arrow RemoveArrow", "wait 0.5");
        Transform arrow = GameObject.Find("Arrow").transform;
        Assert.Null(arrow.parent);
        Assert.InRange(arrow.position.y, -2f, -1f);
        // Equal, not EndsWith, so hiding must be the only print between 0.5 and 1.04 s.
        Assert.Equal("Arrow hidden\n", Play("wait 0.54"));
        Assert.Equal("scene Game loaded\n", Play("send Tutorial StartGame"));
    }

    [Fact]
    public void RoundShowsTheMenuThenEverythingFiveSecondsLater()
    {
        Assert.EndsWith("Menu shown\n", Play("send MainMenu StartGame", "send Tutorial StartGame", "wait 4.98"));
        // The 0.04 s step crosses the five-second mark, and the round objects appear in this
        // order.
        Assert.Equal("log: round started\nTimerPanel shown\nNpc1 shown\nNpc2 shown\nNpc3 shown\nPlayer shown\n", Play("wait 0.04"));
    }

    [Fact]
    public void KilledOrLaughingNpcCountsAndHides()
    {
        StartRound();
        // Both a death and a laugh hide the NPC, and each one adds to the shared count.
        Assert.Equal("Npc1 hidden\n", Play("send Npc1 OnDeath"));
        Assert.Equal("Npc2 hidden\n", Play("send Npc2 MakeMeLaugh"));
        Assert.Equal(2, WinCondition.GetBodyCount());
    }

    [Fact]
    public void PlayerTwoWinsWhenPlayerOneIsHitAndTheRoundEnds()
    {
        StartRound();
        Assert.Equal("Player hidden\nMenu text: Player Two Wins!\n", Play("send Player OnPlayerHit"));
        // Nothing more is printed after the win, even past another five seconds.
        Assert.Equal("", Play("wait 5.04"));
    }

    [Fact]
    public void ResetValuesClearsTheCountAndKeepsTheMilestone()
    {
        WinCondition.IncrementBodyCount();
        WinCondition.milestone = 3;
        Assert.Equal(1, WinCondition.GetBodyCount());
        WinCondition.ResetValues();
        // Unlike ReturnToMainMenu, ResetValues leaves the milestone as it was.
        Assert.Equal((0, 3), (WinCondition.GetBodyCount(), WinCondition.milestone));
    }

    [Fact]
    public void CheckGivesPlayerTwoTheWinOnlyOncePlayerOneIsGone()
    {
        StartRound();
        WinCondition win = GameObject.Find("WinCondition").GetComponent<WinCondition>();
        win.Check();
        // With player one still active, Check sets neither flag.
        Assert.False(win.finishGame || win.playerTwoWin);
        win.playerOne.SetActive(false);
        win.Check();
        Assert.True(win.finishGame && win.playerTwoWin && !win.playerOneWin);
    }
}
