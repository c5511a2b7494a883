using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene with an EventSystem, as the first scene holds one.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        EnginePlayer.Reset();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    public virtual void Dispose() => EnginePlayer.Reset();

    /// <summary>What Debug.Log printed while the action ran.</summary>
    protected static string Logged(Action action)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { action(); } finally { Console.SetOut(old); }
        return w.ToString();
    }
}
