// The start: loads the scene asked for, runs the player loop at 60 frames a second as game input
// asks, and prints what a player would see, each line led by the time since the start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of each simulated frame, so "wait 2" runs round(2 / (1/60)) = 120 frames.
    /// </summary>
    const float FrameTime = 1f / 60f;
    /// <summary>
    /// Last printed string of each enabled Text, so that Observe prints only changes.
    /// </summary>
    static readonly Dictionary<UnityEngine.Object, string> texts = new Dictionary<UnityEngine.Object, string>();
    /// <summary>
    /// Last seen visibility of each watched panel or graphic; cleared on each scene build.
    /// </summary>
    static readonly Dictionary<UnityEngine.Object, bool> shown = new Dictionary<UnityEngine.Object, bool>();
    /// <summary>
    /// Host.labels as of the last Observe; a label is printed only when this list lacks it.
    /// </summary>
    static List<string> labels = new List<string>();
    /// <summary>
    /// True between the first "drag" and "release"; it picks OnPointerDown or OnDrag.
    /// </summary>
    static bool dragging;
    /// <summary>
    /// Time.frameCount at the last scene build.
    /// </summary>
    static int loadFrame;

    public static int Main(string[] args)
    {
        // Threads that take the default culture then format and parse numbers with a dot.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        string scene = args.Length > 0 ? args[0] : "Mainmenu";
        string[] sceneNames = { "Mainmenu", "DemoTouch", "DemoVRAR", "End" };
        // An unknown scene ends the run with exit code 2 before anything is loaded.
        if (!sceneNames.Contains(scene)) return Refuse("scene " + scene, sceneNames);
        if (args.Length > 1)
        {
            // Matches the mode without regard to case, so "vr" finds the enum name "VR" that is
            // then parsed.
            string mode = Enum.GetNames<ModeControl.Mode>().FirstOrDefault(n => n.Equals(args[1], StringComparison.OrdinalIgnoreCase));
            if (mode == null) return Refuse("mode " + args[1], Enum.GetNames<ModeControl.Mode>());
            Scenes.modes[scene] = Enum.Parse<ModeControl.Mode>(mode);
        }
        // Every log message from the game is printed with the same time prefix.
        Application.logMessageReceived += (message, stack, type) => Print(message);
        // Host calls this for each scene load; clearing shown and noting the frame keeps the new
        // panels' first state from printing as a change.
        Host.sceneBuilder = name =>
        {
            Print("scene " + name);
            Scenes.Build(name);
            shown.Clear();
            loadFrame = Time.frameCount;
        };
        Host.LoadScene(scene);
        string line;
        // One command per input line until input ends, then Host.Quit and exit code 0.
        while ((line = Console.ReadLine()) != null)
        {
            // A bad command prints "? " with its message and the loop goes on; the inner exception
            // carries the error thrown inside a method run through Invoke.
            try { Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Print("? " + (e.InnerException ?? e).Message); }
            // Commands that run no frame, such as click or look, still report what they changed.
            Observe();
        }
        Host.Quit();
        return 0;
    }

    static int Refuse(string what, string[] accepted)
    {
        Console.Error.WriteLine("no " + what + "; one of: " + string.Join(", ", accepted));
        return 2;
    }

    static void Print(string text)
    {
        // 3.5 seconds prints as "   3.50", padded to seven characters.
        Console.WriteLine(Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + " " + text);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Command(string[] words)
    {
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "wait":
                // "wait 0.5" gives 0.5 / 0.0167 = 30 frames; a time under half a frame runs none.
                for (int i = Mathf.RoundToInt(Number(words[1]) / FrameTime); i > 0; i--) Frame();
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "key":
                // Key names are matched without regard to case, then one frame runs.
                Host.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Frame();
                break;
            case "look":
                Host.SetAxis("Mouse X", Number(words[1]));
                Host.SetAxis("Mouse Y", Number(words[2]));
                break;
            case "drag":
                VirtualJoystick joystick = UnityEngine.Object.FindObjectOfType<VirtualJoystick>();
                PointerEventData finger = new PointerEventData { position = new Vector2(Number(words[1]), Number(words[2])) };
                // The first drag after a release puts the finger down at that point; later ones
                // move it.
                if (dragging) joystick.OnDrag(finger);
                else joystick.OnPointerDown(finger);
                dragging = true;
                break;
            case "release":
                UnityEngine.Object.FindObjectOfType<VirtualJoystick>().OnPointerUp(new PointerEventData());
                dragging = false;
                break;
            case "background":
            case "foreground":
                Host.Pause(words[0] == "background");
                break;
            default:
                Print("? commands: wait S, click Type.Method [ARG], key NAME, look X Y, drag X Y, release, background, foreground");
                break;
        }
    }

    /// <summary>Presses a button or moves a slider: that public method of the active component of that type.</summary>
    static void Click(string target, string arg)
    {
        // "MenuUI.OnClickVR" gives type MenuUI and method OnClickVR; the last part is taken as the
        // method.
        string[] parts = target.Split('.');
        // Searches by simple name the assembly that holds GameManager, taking the first match.
        Type type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
        if (type == null) throw new ArgumentException("no type " + parts[0]);
        Component component = (Component)UnityEngine.Object.FindObjectOfType(type);
        if (component == null) throw new ArgumentException("no active " + parts[0]);
        MethodInfo method = type.GetMethod(parts[parts.Length - 1], BindingFlags.Instance | BindingFlags.Public);
        if (method == null) throw new ArgumentException("no public method " + target);
        // Every parameter gets the same argument: an enum by name without regard to case, a string
        // as is, anything else converted with the invariant culture, so "0.5" becomes a float.
        object[] values = method.GetParameters().Select(p =>
            p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, arg, true)
            : p.ParameterType == typeof(string) ? arg
            : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    static void Frame()
    {
        // Each frame is followed by a look, so changes print with the time of the frame that made
        // them.
        Host.Step(FrameTime);
        Observe();
    }

    /// <summary>Prints the visible texts, panels and GUI labels that changed since the last look.</summary>
    static void Observe()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // Dropping a disabled text means that, once enabled again, it prints even with the
            // same string.
            if (!text.enabled)
            {
                texts.Remove(text);
                continue;
            }
            // A text seen for the first time prints only when it is not empty.
            if (texts.TryGetValue(text, out string last) ? last != text.text : text.text != "")
                Print(text.name + ": " + text.text);
            texts[text] = text.text;
        }
        // The panels' first state is read once the scene has run a frame.
        if (Time.frameCount > loadFrame)
            foreach (UnityEngine.Object o in Scenes.watched)
            {
                // A panel counts by its own active flag, a watched graphic by its enabled flag.
                bool visible = o is GameObject go ? go.activeSelf : ((Behaviour)o).enabled;
                // The first reading of each object is stored without printing.
                if (shown.TryGetValue(o, out bool was) && was != visible)
                    Print(o.name + (visible ? " shown" : " hidden"));
                shown[o] = visible;
            }
        foreach (string label in Host.labels)
            if (!labels.Contains(label)) Print("label: " + label);
        labels = Host.labels.ToList();
    }
}
