using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a part's own scenes, types commands into them and reads what they print.</summary>
public abstract class Session
{
    readonly StringWriter output = new StringWriter();

    protected Session()
    {
        Console.SetOut(output);
        WinCondition.ResetValues();
        Scenes.Begin();
    }

    /// <summary>Types the lines and gives what was printed since the last call.</summary>
    protected string Play(params string[] lines)
    {
        foreach (string line in lines)
            Engine.Do(line);
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }
}
