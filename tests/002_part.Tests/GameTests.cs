/*
 * Runs the second part's scenes through typed commands and checks their prints, object positions
 * and private state. StartRound opens the game from the menu and waits until the timer panel has
 * just closed. Place moves a named object to a test position. Reflection through the Private flags
 * reads or calls private movement and scope members directly. WinCondition's static count and
 * milestone are shared. Each Session clears the count, and tests that depend on the milestone set
 * it themselves.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Plays the jobs with typed commands and reads what they print.</summary>
public class GameTests : Session
{
    /// <summary>
    /// Selects non-public instance members for the reflection lookups below.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// The timer panel hides between 2.96 and 3.02 s, as the round-start test shows, so 3.02 s
    /// lands just inside the round.
    /// </summary>
    string StartRound() => Play("send MainMenu StartGame", "wait 3.02");

    static GameObject Place(string name, float x, float z)
    {
        GameObject placed = GameObject.Find(name);
        // y stays at 0.5 and only x and z change, so placed objects keep a common height.
        placed.transform.position = new Vector3(x, 0.5f, z);
        return placed;
    }

    [Fact]
    public void MainMenuButtonsPlayTheClickAndLoadTheirScenes()
    {
        // Contains instead of Equal, because other lines may come before or after the click and
        // the load.
        Assert.Contains("MainMenu plays click\nscene Game loaded", Play("send MainMenu StartGame"));
        Scenes.Begin();
        Assert.Contains("MainMenu plays click\nscene Tutorial loaded", Play("send MainMenu Tutorial"));
        Scenes.Begin();
        Assert.EndsWith("MainMenu plays click\nquit\n", Play("send MainMenu QuitGame"));
    }

    [Fact]
    public void TutorialHidesTheArrowAndStartsTheGame()
    {
        Play("send MainMenu Tutorial");
        Assert.Equal("Arrow hidden\n", Play("send Arrow RemoveArrow"));
        Assert.Equal("Tutorial plays click\nscene Game loaded\n", Play("send Tutorial StartGame"));
    }

    [Fact]
    public void RoundStartsAfterTheTimerPanelWithPlayerOneOnAPatrolPoint()
    {
        Assert.DoesNotContain("TimerPanel", Play("send MainMenu StartGame", "wait 2.96"));
        // One frame after 2.96 s, the panel hides and player one appears.
        Assert.EndsWith("TimerPanel hidden\nPlayer shown\n", Play("wait 0.06"));
        Vector3 start = GameObject.Find("Player").transform.position;
        // The start position must match exactly one of the Patrols children's positions.
        Assert.Contains(GameObject.Find("Patrols").transform.Cast<Transform>(), point => point.position == start);
        GameObject.Find("Player").SetActive(false);
        // Deactivating player one brings up the end menu within one 0.02 s frame.
        Assert.Contains("EndMenu shown", Play("wait 0.02"));
    }

    [Fact]
    public void PlayerOneEasesIntoTheHeldDirectionTurnsAndDrifts()
    {
        StartRound();
        Transform player = Place("Player", 10, 10).transform;
        // One frame of holding +x moves only 0.005 to 0.02, showing the ease-in.
        Play("hold 1 0 0.02");
        Assert.InRange(player.position.x, 10.005f, 10.02f);
        Play("hold 1 0 1");
        float released = player.position.x;
        Assert.True(released > 12);
        // Forward (0,0,1) rotated by the player must point mostly along +x.
        Assert.True((player.rotation * new Vector3(0, 0, 1)).x > 0.9f);
        Play("wait 0.2");
        // After release, the player keeps drifting more than 0.2 units in 0.2 s, while z stays at
        // 10.
        Assert.True(player.position.x > released + 0.2f);
        Assert.Equal(10, player.position.z, 3);
    }

    [Fact]
    public void LaughKillsTheNearestNpcInRangeOnly()
    {
        StartRound();
        Place("Player", 15, 15);
        // Q with no NPC in range prints nothing for two seconds.
        Assert.Equal("", Play("key Q", "wait 2"));
        Place("Npc1", 16, 15);
        Place("Npc2", 17, 15);
        // Npc1 is 1 unit away and Npc2 is 2. Nothing happens for 1.46 s after Q.
        Assert.Equal("", Play("key Q", "wait 1.46"));
        Assert.StartsWith("Npc1 plays laugh\nlog: audio source playing\nDialog1 shown\nNpc1 plays animation Death\n", Play("wait 0.04"));
        // Only Npc1 dies, about a second later. Equal rules out any print for Npc2.
        Assert.Equal("Npc1 hidden\nBodyCount text: 1\n", Play("wait 1.04"));
    }

    [Fact]
    public void NpcsWanderFromPatrolPointToPatrolPoint()
    {
        StartRound();
        GameObject npc = GameObject.Find("Npc1");
        FieldInfo destination = typeof(NpcMovementController).GetField("_destination", Private);
        // Reads the private destination afresh each frame, because it changes on arrival.
        Func<GameObject> current = () => (GameObject)destination.GetValue(npc.GetComponent<NpcMovementController>());
        GameObject heading = current();
        int arrivals = 0;
        // 400 frames of 0.02 s give eight seconds of wandering.
        for (int frame = 0; frame < 400; frame++)
        {
            Play("wait 0.02");
            if (current() == heading)
                continue;
            // A change of destination only counts if the NPC was within 0.1 of the old point.
            Assert.True(Vector3.Distance(npc.transform.position, heading.transform.position) <= 0.1f);
            heading = current();
            arrivals++;
        }
        Assert.True(arrivals >= 2);
    }

    [Fact]
    public void ShotNpcPlaysMissThenDiesAndCountsOnce()
    {
        StartRound();
        Place("Npc1", 0, 0);
        Assert.Equal("Npc1 plays miss_current\nNpc1 plays animation Death\nlog: NPC golpeado!\n", Play("click Npc1"));
        // A second click during the death plays the same lines again, but the test checks that it
        // is counted once.
        Assert.Equal("Npc1 plays miss_current\nNpc1 plays animation Death\nlog: NPC golpeado!\n", Play("click Npc1", "wait 0.94"));
        // Hidden about a second after the first click, with the count shown as 1.
        Assert.Equal("Npc1 hidden\nBodyCount text: 1\n", Play("wait 0.1"));
        Assert.Equal(1, WinCondition.GetBodyCount());
    }

    [Fact]
    public void ShotPlayerOneDiesAndPlayerTwoWins()
    {
        StartRound();
        Place("Player", 15, 15);
        string said = Play("click Player", "wait 1.1");
        Assert.StartsWith("Player plays hit\nPlayer plays animation DeathPlayer\nlog: Jugador uno golpeado!\n", said);
        Assert.EndsWith("Player hidden\nEndMenu shown\nEndMenu text: Killjoy has been eliminated. Player 2 win.\n", said);
    }

    [Fact]
    public void MissShowsTheTextAtTheCursorForASecondAfterTheLastMiss()
    {
        StartRound();
        // A click on empty screen at (15, -15) shows the text there and plays the shot.
        Assert.Equal("MissText shown\nScope plays shot\n", Play("click 15 -15"));
        Assert.Equal(new Vector3(15, -15, 0), GameObject.Find("MissText").transform.position);
        // The text stays shown through 1.46 s because the second miss at 0.5 s restarts its
        // one-second timer.
        Assert.Equal("Scope plays shot\n", Play("wait 0.5", "click 15 -15", "wait 0.96"));
        Assert.Equal("MissText hidden\n", Play("wait 0.04"));
    }

    [Fact]
    public void ShotsPassThroughTheInvisibleWall()
    {
        StartRound();
        Place("Npc1", 6, 0);
        // A click aimed at the wall still reaches Npc1 at (6, 0).
        Assert.Contains("Npc1 plays miss_current", Play("click InvisibleWall"));
    }

    [Fact]
    public void TenBodiesWinForPlayerOneAndStopTheMusicLoop()
    {
        StartRound();
        // Sends OnDeath to Npc1 through Npc10, then waits for the bodies to hide and the win to
        // show.
        string said = Play(Enumerable.Range(1, 10).Select(i => $"send Npc{i} OnDeath").Append("wait 1.1").ToArray());
        Assert.Contains("EndMenu shown\nEndMenu text: Rejoice, nobody can stop Killjoy. Player 1 win.\n", said);
        Assert.Equal(5, WinCondition.milestone);
        GameObject.Find("Music").GetComponent<AudioSource>().time = 119.6f;
        // After player one's win, moving the music near its loop end no longer logs the jump back.
        Assert.DoesNotContain("bucle", Play("wait 0.2"));
    }

    [Fact]
    public void BodyCountTextFollowsEveryDeath()
    {
        StartRound();
        Assert.EndsWith("Npc1 hidden\nBodyCount text: 1\nNpc2 hidden\nBodyCount text: 2\n", Play("send Npc1 OnDeath", "send Npc2 OnDeath", "wait 1.1"));
    }

    [Fact]
    public void MusicJumpsBackFromTheLoopEnd()
    {
        StartRound();
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        music.time = 119.6f;
        Assert.Equal("log: Reiniciando bucle de música.\n", Play("wait 0.2"));
        // Setting 119.6 s triggers the loop log within 0.2 s and lands the playback at about 116
        // s.
        Assert.InRange(music.time, 116f, 116.2f);
    }

    [Fact]
    public void ReturnToMainMenuClearsTheCountAndLoadsTheMenu()
    {
        StartRound();
        Place("Player", 15, 15);
        Play("send Npc1 OnDeath", "click Player", "wait 1.1");
        // Ends a round with one body by shooting player one, then checks that the button clears
        // the shown count before loading the menu.
        Assert.Equal("EndMenu plays click\nBodyCount text: 0\nscene Menu loaded\n", Play("send EndMenu ReturnToMainMenu"));
    }

    [Fact]
    public void MilestonesAdvanceAtFourSixAndEightBodies()
    {
        // Set explicitly, because the milestone carries over from earlier tests.
        WinCondition.milestone = 1;
        // The expected milestone after each body from 1 to 10: it reaches 2 at four bodies, 3 at
        // six and 4 at eight.
        foreach (int milestone in new[] { 1, 1, 1, 2, 2, 3, 3, 4, 4, 4 })
        {
            WinCondition.IncrementBodyCount();
            Assert.Equal(milestone, WinCondition.milestone);
        }
    }

    [Fact]
    public void EachPlayerWinsByItsOwnRule()
    {
        StartRound();
        WinCondition win = GameObject.Find("WinCondition").GetComponent<WinCondition>();
        win.Check();
        Assert.False(win.finishGame);
        for (int i = 0; i < 10; i++)
            WinCondition.IncrementBodyCount();
        // Ten bodies give player one the win.
        win.Check();
        Assert.True(win.finishGame && win.playerOneWin && !win.playerTwoWin);
        WinCondition.ResetValues();
        win.playerOne.SetActive(false);
        // Check recomputes both flags, so after a reset with player one gone, only player two
        // wins.
        win.Check();
        Assert.True(win.finishGame && win.playerTwoWin && !win.playerOneWin);
    }

    [Fact]
    public void PatrolPickNeverReturnsTheCurrentDestination()
    {
        // One frame into the game, so the NPC already holds a destination.
        Play("send MainMenu StartGame", "wait 0.02");
        NpcMovementController npc = GameObject.Find("Npc1").GetComponent<NpcMovementController>();
        FieldInfo destination = typeof(NpcMovementController).GetField("_destination", Private);
        MethodInfo pick = typeof(NpcMovementController).GetMethod("PickRandomPatrolPoint", Private);
        for (int i = 0; i < 50; i++)
        {
            // Each pick must differ from the current destination, which then becomes that pick, 50
            // times in a row.
            object next = pick.Invoke(npc, null);
            Assert.NotSame(destination.GetValue(npc), next);
            destination.SetValue(npc, next);
        }
    }

    [Fact]
    public void ScopeChecksForAnNpcBeforeMatchingPlayerOneByName()
    {
        StartRound();
        ScopeScript scope = GameObject.Find("Scope").GetComponent<ScopeScript>();
        MethodInfo handle = typeof(ScopeScript).GetMethod("HandleHitObject", Private);
        GameObject npc = GameObject.Find("Npc1"), ground = GameObject.Find("Ground");
        // Both objects now have the player's name, but only one of them is an NPC.
        npc.name = ground.name = "Player";
        handle.Invoke(scope, new object[] { npc });
        // Play() with no lines returns only what the direct call printed.
        Assert.Contains("log: NPC golpeado!", Play());
        handle.Invoke(scope, new object[] { ground });
        // The renamed ground prints nothing.
        Assert.Equal("", Play());
    }
}
