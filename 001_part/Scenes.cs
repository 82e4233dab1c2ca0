// The host's part, written for this project in place of Unity's scene files: builds this part's
// scenes in code (objects, components, inspector values, placeholder art) and starts the stand-in.
using System;
using TMPro;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Begin builds the first registered scene before any command is read; Run then hands each line
    /// of standard input to the engine until input ends or the game quits.
    /// </summary>
    public static void Main()
    {
        Begin();
        Engine.Run(Console.In);
    }

    /// <summary>
    /// The tuple order is the build order, so Menu is index 0 and loads first, then Tutorial 1,
    /// TutorialNew 2 and Game 3.
    /// </summary>
    public static void Begin() => Engine.Begin(("Menu", Menu), ("Tutorial", Tutorial), ("TutorialNew", TutorialNew), ("Game", Game));

    /// <summary>What the round turns on starts hidden.</summary>
    static GameObject Hidden(string name)
    {
        GameObject made = new GameObject(name);
        // An inactive object is left out of GameObject.Find, and its scripts get neither Start nor
        // Update until something shows it; the same holds for any child placed under it.
        made.SetActive(false);
        return made;
    }

    static void Menu()
    {
        new GameObject("MainMenu").AddComponent<MainMenu>();
    }

    static void Tutorial()
    {
        // The tutorial scene is the TutorialNew scene plus an arrow, so a change to TutorialNew
        // also shows up here.
        TutorialNew();
        // The arrow hangs under a Bow object, and both stay active.
        new GameObject("Arrow").AddComponent<Arrow>().transform.parent = new GameObject("Bow").transform;
    }

    static void TutorialNew()
    {
        new GameObject("Tutorial").AddComponent<TutorialController>();
    }

    static void Game()
    {
        GameObject player = Hidden("Player");
        player.AddComponent<PlayerController>();
        WinCondition win = new GameObject("WinCondition").AddComponent<WinCondition>();
        // WinCondition gets both the player object and its name, here "Player".
        win.playerOne = player;
        win.gameObjectNamePlayerOne = player.name;

        GameObject menuObject = Hidden("Menu");
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        // The text component sits on the same hidden Menu object as the MainMenu that refers to
        // it.
        menu.winnerText = menuObject.AddComponent<TextMeshProUGUI>();

        GameObject patrols = new GameObject("Patrols");
        // Three hidden patrollers, Npc1 to Npc3, go under one active Patrols parent, which
        // GameController is handed below.
        for (int i = 1; i <= 3; i++)
        {
            GameObject npc = Hidden("Npc" + i);
            npc.transform.parent = patrols.transform;
            npc.AddComponent<NpcMovementController>();
        }

        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.win = win;
        game.menuGameObject = menuObject;
        game.menu = menu;
        game.timerPanel = Hidden("TimerPanel");
        game.player = player;
        game.patrols = patrols;

        ScopeScript scope = new GameObject("Scope").AddComponent<ScopeScript>();
        scope.winCondition = win;
        scope.shoot = scope.gameObject.AddComponent<AudioSource>();
        // The clip carries only a name, and that name is what gets printed when the source plays.
        scope.shoot.clip = new AudioClip { name = "shot" };
        scope.cursorScope = new Texture2D(32, 32) { name = "scope" };
        scope.missTextMeshPro = Hidden("MissText").AddComponent<TextMeshProUGUI>();

        MusicController music = new GameObject("Music").AddComponent<MusicController>();
        music.audioSource = music.gameObject.AddComponent<AudioSource>();
        music.audioSource.clip = new AudioClip { name = "music" };
    }
}
