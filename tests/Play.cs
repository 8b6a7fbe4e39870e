/*
 * Gives each test a simulated player loop and a fresh start. The constructor destroys active host
 * objects, resets the static game state, points persistent data at a temp folder, restores the
 * default scene modes and hooks the log. Dispose unhooks the log and fails the test if any
 * exception was logged. xUnit builds a new instance for every test, so this reset runs before each
 * one. The assembly attribute keeps tests serial because all of this state is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start's scenes on the player loop, each test from fresh settings and services; fails a
/// test in which a script threw.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> logs = new List<string>();
    readonly List<string> exceptions = new List<string>();
    /// <summary>
    /// Held in a field so Dispose removes the same delegate that was added.
    /// </summary>
    readonly Application.LogCallback onLog;

    protected Play()
    {
        // Only active objects are destroyed, and the loop walks a copy taken by ToArray.
        foreach (GameObject go in Host.objects.ToArray())
            if (go.activeSelf) Host.Destroy(go);
        Host.axes.Clear();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "waveshooter-tests");
        DataGame.ClearData();
        DataGame.isLoaded = false;
        DataGame.survivedWave = 1;
        DataGame.isSkipWave = false;
        ModeControl.currentMode = ModeControl.Mode.NULL;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // Tests may remap a scene's mode before loading it; this puts both defaults back.
        Scenes.modes["DemoTouch"] = ModeControl.Mode.Touch;
        Scenes.modes["DemoVRAR"] = ModeControl.Mode.VR;
        Host.sceneBuilder = Scenes.Build;
        onLog = (message, stack, type) =>
        {
            logs.Add(message);
            if (type == LogType.Exception) exceptions.Add(message + stack);
        };
        Application.logMessageReceived += onLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= onLog;
        Assert.Empty(exceptions);
    }

    protected static void Load(string scene, float seconds = 0.05f)
    {
        Host.LoadScene(scene);
        Run(seconds);
    }

    protected static void Run(float seconds)
    {
        // Fixed 1/60 s steps, at least one: 0.05 s gives 3 steps, 0.02 s gives 1, 2.5 s gives 150.
        for (int i = Mathf.Max(1, Mathf.RoundToInt(seconds * 60)); i > 0; i--) Host.Step(1 / 60f);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>
    /// The last match wins when names repeat; no match throws.
    /// </summary>
    protected static GameObject Named(string name) { return Host.objects.Last(go => go.name == name); }

    protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }

    protected static bool Visible(string name) { return Named(name).GetComponent<Graphic>().enabled; }

    protected static void Hit(Component target, float damage)
    {
        GameObjMsgUtils.SendMsg(target.gameObject.GetInstanceID(), "Hit", new DamagePack { Damage = damage });
    }

    protected static void HoldFire() { Find<GunController>().enabled = false; }

    /// <summary>A monster from its pool, as WaveManager spawns it.</summary>
    protected static Enemy SpawnEnemy(MonsterType type, Vector3 position)
    {
        return GameManager.GetData(type).prefab.Spawn(position, Quaternion.identity).GetComponent<Enemy>();
    }

    protected static List<KeyValuePair<AudioClip, float>> OneShots
    {
        get { return EVROVIA.SoundManager.Instance.sources.sfxSimple.oneShots; }
    }
}
