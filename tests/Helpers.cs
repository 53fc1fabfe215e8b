using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty scene and collects what is logged meanwhile.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> logs = new List<string>();

    protected SceneTest()
    {
        Engine.Reset();
        Application.logMessageReceived += Collect;
    }

    private void Collect(string condition, string stackTrace, LogType type)
    {
        logs.Add(type == LogType.Log ? condition : type + ": " + condition);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= Collect;
        Engine.Reset();
    }

    /// <summary>A new object that wakes only when Activate is called, so fields can be set first.</summary>
    protected static T Inactive<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }
}
