// Stand-in written for this project: not Unity, only the input, output, sound, animation and assets
// that the scripts and the scene files call; what a player would see or hear is printed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public enum KeyCode
{
    Q
}

/// <summary>Set by the typed commands for one frame, or for as long as the axes are held.</summary>
public static class Input
{
    internal static KeyCode? keyDown;
    internal static bool mouseDown;
    internal static float horizontal, vertical;

    public static Vector3 mousePosition;

    public static bool GetKeyDown(KeyCode key) => keyDown == key;

    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;

    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
}

public static class Debug
{
    public static void Log(object message) => Engine.Print($"log: {message}");

    public static void LogError(object message) => Engine.Print($"error: {message}");
}

public static class Application
{
    public static void Quit()
    {
        Engine.Print("quit");
        Engine.quit = true;
    }
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public float time;
    bool playing;

    public void Play()
    {
        playing = true;
        time = 0;
        Engine.Print($"{gameObject.name} plays {clip?.name}");
    }

    internal override void Tick()
    {
        if (playing)
            time += Time.deltaTime;
    }
}

public class AnimationEvent
{
    public float time;
    public string functionName;
}

public class AnimationClip : Object
{
    internal List<AnimationEvent> events = new List<AnimationEvent>();

    public void AddEvent(AnimationEvent evt) => events.Add(evt);
}

/// <summary>Plays the clips given to it; each event calls its function on the object at its time.</summary>
public class Animation : Component
{
    List<AnimationClip> clips = new List<AnimationClip>();
    AnimationClip playing;
    float time;

    public void AddClip(AnimationClip clip, string newName)
    {
        clip.name = newName;
        clips.Add(clip);
    }

    public void Play(string animation)
    {
        playing = clips.Find(c => c.name == animation);
        time = 0;
        if (playing != null)
            Engine.Print($"{gameObject.name} plays animation {animation}");
    }

    internal override void Tick()
    {
        if (playing == null)
            return;
        float from = time;
        time += Time.deltaTime;
        foreach (AnimationEvent evt in playing.events)
        {
            if (evt.time > from && evt.time <= time + 1e-4f)
                gameObject.SendMessage(evt.functionName);
        }
    }
}

public class Texture2D : Object
{
    public int width, height;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }
}

public enum CursorMode
{
    ForceSoftware
}

public static class Cursor
{
    public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) =>
        Engine.Print($"cursor set to {texture.name} ({texture.width}x{texture.height})");
}

/// <summary>Finds Resources/path.* beside the program and gives an asset of that name, or null.</summary>
public static class Resources
{
    public static T Load<T>(string path) where T : Object, new()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        bool found = Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0;
        return found ? new T { name = path } : null;
    }
}
