// Small working replacement for the log-viewer plug-in (Reporter): keeps the newest logged lines
// and draws them as GUI labels when OnGUIDraw is called.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public int lines = 5;
    readonly List<string> logged = new List<string>();

    void Awake() { Application.logMessageReceived += OnLog; }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        logged.Add(condition);
        if (logged.Count > lines) logged.RemoveAt(0);
    }

    public void OnGUIDraw()
    {
        for (int i = 0; i < logged.Count; i++)
            GUI.Label(new Rect(10, 10 + 20 * i, Screen.width - 20, 20), logged[i]);
    }
}
