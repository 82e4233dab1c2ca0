// The host's part, written for this project in place of Unity's scene files: builds this part's
// scenes in code (objects, components, inspector values, placeholder art) and starts the stand-in.
using System;
using TMPro;
using UnityEngine;

public static class Scenes
{
    public static void Main()
    {
        // Begin loads Menu, index 0 of the build order, before the first line of input is read.
        Begin();
        Engine.Run(Console.In);
    }

    /// <summary>Build order: the game follows the menu, the tutorial comes two after it.</summary>
    public static void Begin() => Engine.Begin(("Menu", Menu), ("Game", Game), ("Tutorial", Tutorial));

    /// <summary>
    /// Made objects are active at the origin unless told otherwise; a hidden one is hidden at once,
    /// so its scripts start only when it is shown.
    /// </summary>
    static GameObject Make(string name, Vector3 position = default, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.position = position;
        made.SetActive(active);
        return made;
    }

    static AudioSource Sound(GameObject owner, string clip)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// AddClip gives the clip the passed name, and that is the name Animation.Play looks it up by.
    /// </summary>
    static AnimationClip Clip(GameObject owner, string clip)
    {
        AnimationClip made = new AnimationClip();
        owner.AddComponent<Animation>().AddClip(made, clip);
        return made;
    }

    static void Menu()
    {
        Sound(Make("MainMenu"), "click").gameObject.AddComponent<MainMenu>();
    }

    static void Tutorial()
    {
        Sound(Make("Tutorial"), "click").gameObject.AddComponent<TutorialController>();
        Make("Arrow").AddComponent<Arrow>();
    }

    static void Game()
    {
        // The camera sits 50 units up and its rays go straight down, so a click at screen point
        // (3, 2) is cast down from world (3, 50, 2).
        GameObject camera = Make("MainCamera", new Vector3(0, 50, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The ground box is 40 by 1 by 40 and centred half a unit down, so its top face lies at y
        // = 0.
        Make("Ground", new Vector3(0, -0.5f, 0)).AddComponent<Collider>().size = new Vector3(40, 1, 40);

        GameObject patrols = Make("Patrols");
        for (int i = 0; i < 4; i++)
        {
            // i % 2 picks the x side and i / 2 picks the z side: i = 0, 1, 2, 3 give (-4, -4), (4,
            // -4), (-4, 4) and (4, 4) in x and z, the corners of an 8 by 8 square.
            GameObject point = Make("PatrolPoint" + (i + 1), new Vector3(i % 2 * 8 - 4, 0.5f, i / 2 * 8 - 4));
            point.tag = "PatrolPoint";
            point.transform.parent = patrols.transform;
        }

        for (int i = 0; i < 10; i++)
        {
            // Ten NPCs stand in two rows of five: x runs -4, -2, 0, 2, 4 with i % 5, and z is -2
            // for i below 5 and 2 after, so i = 7 gives (0, 0.5, 2).
            GameObject npc = Make("Npc" + (i + 1), new Vector3(i % 5 * 2 - 4, 0.5f, i / 5 * 4 - 2));
            // NameToLayer adds an unknown name to a list kept for the whole run, so the layer
            // number depends on which name was asked for first.
            npc.layer = LayerMask.NameToLayer("NPCLayer");
            // Each dialog starts hidden at its NPC's position and is parented afterwards; as a
            // child, it is also hidden whenever its NPC is.
            GameObject dialog = Make("Dialog" + (i + 1), npc.transform.position, false);
            dialog.transform.parent = npc.transform;
            // Set writes private serialized fields by name, so these strings must match the field
            // names in NpcMovementController.
            npc.AddComponent<NpcMovementController>().Set("patrols", patrols).Set("dialog", dialog);
            npc.AddComponent<Rigidbody>();
            Sound(npc, "laugh");
            Clip(npc, "Death");
            npc.AddComponent<Collider>();
        }

        GameObject player = Make("Player", default, false);
        player.AddComponent<PlayerController>().Set("mainCamera", camera.GetComponent<Camera>());
        player.AddComponent<Rigidbody>();
        Sound(player, "hit");
        player.AddComponent<Collider>();
        // The event fires once the DeathPlayer clip's time passes 1 second, which at 0.02 s a
        // frame is the 50th frame after the clip starts playing; SendMessage then calls KillPlayer
        // on the player's scripts.
        Clip(player, "DeathPlayer").AddEvent(new AnimationEvent { time = 1, functionName = "KillPlayer" });

        WinCondition win = Make("WinCondition").AddComponent<WinCondition>();
        win.playerOne = player;

        // The end menu starts hidden and has its own click sound.
        GameObject endMenu = Make("EndMenu", default, false);
        Sound(endMenu, "click");
        MainMenu menu = endMenu.AddComponent<MainMenu>();
        menu.winnerText = endMenu.AddComponent<TextMeshProUGUI>();

        GameController game = Make("GameController").AddComponent<GameController>();
        game.win = win;
        game.menuGameObject = endMenu;
        game.menu = menu;
        // The timer panel starts shown in this scene.
        game.timerPanel = Make("TimerPanel");
        game.player = player;
        game.patrols = patrols;

        ScopeScript scope = Make("Scope").AddComponent<ScopeScript>();
        scope.winCondition = win;
        scope.shoot = Sound(scope.gameObject, "shot");
        scope.cursorScope = new Texture2D(32, 32) { name = "scope" };
        scope.missTextMeshPro = Make("MissText").AddComponent<TextMeshProUGUI>();
        // The miss text starts visible and already reads Miss.
        scope.missTextMeshPro.text = "Miss";

        MusicController music = Make("Music").AddComponent<MusicController>();
        music.audioSource = Sound(music.gameObject, "music");
        // Music starts while the scene is being built, and the engine prints nothing during a
        // build, so no play line appears.
        music.audioSource.Play();

        Make("UI").AddComponent<UIController>().Set("bodyCount", Make("BodyCount").AddComponent<TextMeshProUGUI>());

        // The wall is a 1 by 3 by 40 box centred at x = 6, so it blocks x from 5.5 to 6.5, from
        // the ground up to y = 3, across z from -20 to 20.
        GameObject wall = Make("InvisibleWall", new Vector3(6, 1.5f, 0));
        wall.layer = LayerMask.NameToLayer("InvisibleWall");
        wall.AddComponent<Collider>().size = new Vector3(1, 3, 40);
    }
}
