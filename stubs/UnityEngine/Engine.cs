// Stand-in written for this project: not Unity, only the host's frame loop, scenes and typed input
// that the scripts and the scene files need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Runs the registered scenes at a fixed 0.02 s a frame, driven by one typed command a line.
/// </summary>
public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
    static List<Routine> routines = new List<Routine>();
    internal static List<(string name, Action build)> scenes;
    internal static int current;
    static int? pending;
    static bool building;
    internal static bool quit;
    internal static double now;

    /// <summary>Registers the scenes in build order and loads the first.</summary>
    public static void Begin(params (string name, Action build)[] buildOrder)
    {
        scenes = buildOrder.ToList();
        now = 0;
        quit = false;
        Load(0);
    }

    public static void Run(TextReader input)
    {
        string line;
        while (!quit && (line = input.ReadLine()) != null)
            Do(line);
    }

    /// <summary>Carries out one typed command; a bad line prints why and changes nothing.</summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        Action input = null;
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "wait":
                    frames = Frames(words[1]);
                    break;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(words[1]);
                    input = () => Input.keyDown = key;
                    break;
                case "hold":
                    float horizontal = Number(words[1]), vertical = Number(words[2]);
                    frames = Frames(words[3]);
                    input = () => { Input.horizontal = horizontal; Input.vertical = vertical; };
                    break;
                case "click":
                    Vector3 point = words.Length > 2 ? new Vector3(Number(words[1]), Number(words[2]), 0) : ScreenPoint(Named(words[1]).transform.position);
                    input = () => { Input.mousePosition = point; Input.mouseDown = true; };
                    break;
                case "send":
                    GameObject target = Named(words[1]);
                    string method = words[2];
                    input = () => target.SendMessage(method);
                    break;
                case "show":
                    foreach (GameObject shown in objects.Where(o => o.activeInHierarchy))
                        Print($"{shown.name} at {shown.transform.position}");
                    return;
                default:
                    throw new FormatException("unknown command; use wait, key, hold, click, send or show");
            }
        }
        catch (Exception e)
        {
            Print($"bad line \"{line}\": {e.Message}");
            return;
        }
        for (int i = 0; i < frames && !quit; i++)
            Frame(input);
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static int Frames(string seconds) => (int)Math.Round(Number(seconds) / Time.deltaTime);

    static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException($"no active object named {name}");

    /// <summary>The camera looks straight down, so a world point's x and z are its screen point.</summary>
    static Vector3 ScreenPoint(Vector3 world) => new Vector3(world.x, world.z, 0);

    static void Frame(Action input)
    {
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
        {
            behaviour.started = true;
            if (Call(behaviour, "Start") is IEnumerator routine)
                behaviour.StartCoroutine(routine);
        }
        input?.Invoke();
        Each("FixedUpdate");
        Each("Update");
        foreach (var invoke in invokes.Where(i => i.due <= now + 1e-6).ToList())
        {
            invokes.Remove(invoke);
            Call(invoke.owner, invoke.method);
        }
        foreach (Routine routine in routines.ToList())
        {
            if (!routine.owner.gameObject.activeInHierarchy)
                routines.Remove(routine);
            else if (routine.resume <= now + 1e-6)
                Step(routine);
        }
        Each("LateUpdate");
        foreach (Component component in Active<Component>())
            component.Tick();
        Input.keyDown = null;
        Input.mouseDown = false;
        Input.horizontal = Input.vertical = 0;
        // Each frame is a fixed 0.02 s of game time, matching the constant Time.deltaTime, whereas
        // Unity advances by the measured real frame time.
        now += 0.02;
        if (pending.HasValue)
            Load(pending.Value);
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public double resume;
    }

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
    {
        Routine routine = new Routine { owner = owner, steps = steps };
        routines.Add(routine);
        Step(routine);
    }

    /// <summary>Runs a coroutine to its next yield: WaitForSeconds waits, anything else waits a frame.</summary>
    static void Step(Routine routine)
    {
        bool more = false;
        Guard(() => more = routine.steps.MoveNext());
        if (!more)
            routines.Remove(routine);
        else
            routine.resume = now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
    }

    internal static void RequestLoad(int index) => pending = index;

    static void Load(int index)
    {
        pending = null;
        if (index < 0 || index >= scenes.Count)
        {
            Debug.LogError($"Scene {index} couldn't be loaded because it is not in the build order");
            return;
        }
        objects.Clear();
        invokes.Clear();
        routines.Clear();
        current = index;
        Print($"scene {scenes[index].name} loaded");
        building = true;
        scenes[index].build();
        building = false;
    }

    internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

    static void Each(string method)
    {
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
        {
            if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                Call(behaviour, method);
        }
    }

    internal static MethodInfo Method(object target, string method) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>Calls a method by name, private ones too, passing the value to a one-parameter method.</summary>
    internal static object Call(object target, string method, object value = null)
    {
        MethodInfo info = Method(target, method);
        object result = null;
        if (info != null)
            Guard(() => result = info.Invoke(target, info.GetParameters().Length == 1 ? new[] { value } : null));
        return result;
    }

    /// <summary>A script's exception is logged, as Unity's console does, and the frame goes on.</summary>
    static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Exception cause = e is TargetInvocationException ? e.InnerException : e;
            Debug.LogError($"{cause.GetType().Name}: {cause.Message}");
        }
    }

    internal static void Print(string line)
    {
        if (!building)
            Console.WriteLine(line);
    }
}
