// Reporter replacement (a log-viewer asset): collects what Debug logs, and OnGUIDraw draws, here
// writes out, the lines it has not drawn yet.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    private readonly List<string> lines = new List<string>();
    private int drawn;

    void OnEnable()
    {
        Application.logMessageReceived += Collect;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= Collect;
    }

    private void Collect(string condition, string stackTrace, LogType type)
    {
        lines.Add(type == LogType.Log ? condition : type + ": " + condition);
    }

    public void OnGUIDraw()
    {
        for (; drawn < lines.Count; drawn++) Console.WriteLine("[Reporter] " + lines[drawn]);
    }
}
