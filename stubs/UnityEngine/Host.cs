// Stand-in for the Unity engine (not the engine itself): the player loop that runs the frames, and
// what a host hands in (scene builder, input, log writer); Time, Input, Application, PlayerPrefs,
// Debug, Resources and Screen as the project's files call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Host {
    // Builds the named scene's GameObjects; Application.LoadLevel calls it.
    public static Action<string> sceneBuilder;
    // Takes scene loads, opened URLs, quit, Debug.Log and errors.
    public static Action<string> log = Console.WriteLine;
    // The texts that GUI.Label drew in the last frame.
    public static readonly List<string> labels = new List<string>();

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
    internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
    internal static string pendingLevel;
    internal static int frame;
    static readonly List<List<Touch>> touchQueue = new List<List<Touch>>();
    static readonly List<KeyCode> keyQueue = new List<KeyCode>();
    static Vector2? clickQueue;
    static bool loading;
    static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

    public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

    // A tap at screen pixels (origin bottom left): a Began touch next frame, an Ended one after it.
    public static void Tap(Vector2 position) {
        while (touchQueue.Count < 2) touchQueue.Add(new List<Touch>());
        touchQueue[0].Add(new Touch { phase = TouchPhase.Began, position = position });
        touchQueue[1].Add(new Touch { phase = TouchPhase.Ended, position = position });
    }
    public static void Key(KeyCode key) { keyQueue.Add(key); }
    // A click on the immediate GUI at screen pixels (origin top left) in the next frame.
    public static void Click(Vector2 position) { clickQueue = position; }

    public static void Run(float seconds) {
        for (float t = 0; t < seconds - 0.0001f; t += Time.deltaTime) Frame();
    }

    public static void Frame() {
        // What was destroyed between frames, as by a contact that the host handed in, is gone
        // before the frame's scripts run, as it is after the engine's physics step.
        Destroys();
        Time.time += Time.deltaTime;
        frame++;
        Input.touches = touchQueue.Count > 0 ? touchQueue[0].ToArray() : new Touch[0];
        if (touchQueue.Count > 0) touchQueue.RemoveAt(0);
        Input.keys = keyQueue.ToList();
        keyQueue.Clear();
        GUI.click = clickQueue;
        clickQueue = null;

        Phase("FixedUpdate");
        Phase("Update");
        foreach (var c in coroutines.ToList())
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
            else if (!(c.routine.Current is WWW w && !w.isDone) && !Step(c.routine)) coroutines.Remove(c);
        foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
            invokes.Remove(i);
            if (i.owner != null) Call(i.owner, i.method);
        }
        Phase("LateUpdate");
        labels.Clear();
        Event.current = new Event { type = EventType.Repaint };
        foreach (MonoBehaviour b in Live()) {
            if (Method(b.GetType(), "OnGUI", null) == null || !Started(b)) continue;
            GUI.Reset();
            Call(b, "OnGUI");
        }

        Destroys();
        if (pendingLevel != null) {
            string level = pendingLevel;
            pendingLevel = null;
            Load(level);
        }
    }

    static void Destroys() {
        foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToList()) {
            destroyQueue.Remove(d);
            Kill(d.target);
        }
    }

    static List<MonoBehaviour> Live() {
        return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    static bool Started(MonoBehaviour b) {
        if (!b.enabled || b.destroyed || b.state != 2 || !b.gameObject.activeInHierarchy) return false;
        if (!b.started) {
            b.started = true;
            Call(b, "Start");
        }
        return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
    }

    static void Phase(string method) {
        foreach (MonoBehaviour b in Live())
            if (Started(b)) Call(b, method);
    }

    // Destroys every object that DontDestroyOnLoad does not keep, then builds the named scene.
    public static void Load(string scene) {
        foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
        Application.loadedLevelName = scene;
        log("LoadLevel " + scene);
        loading = true;
        try { sceneBuilder(scene); } finally { loading = false; }
        foreach (GameObject g in objects.ToList())
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        // Scenes have no build index in this stand-in: the level number is 0.
        foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList())
            g.SendMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
    }

    // Clears everything for a new run: objects, queues, time and PlayerPrefs.
    public static void Reset() {
        foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Kill(g);
        destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); touchQueue.Clear(); keyQueue.Clear(); labels.Clear();
        clickQueue = null;
        pendingLevel = null;
        Application.loadedLevelName = null;
        Time.time = 0;
        PlayerPrefs.DeleteAll();
    }

    // The screen pixel (origin bottom left) where the main camera shows a world point.
    public static Vector2 ScreenPoint(Vector3 world) { return Camera.main.WorldToScreen(world); }

    internal static IEnumerable<GameObject> Tree(GameObject root) {
        yield return root;
        foreach (Transform child in root.transform)
            foreach (GameObject g in Tree(child.gameObject)) yield return g;
    }

    internal static void Wake(GameObject root) {
        foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToList())
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.state == 0) Wake(b);
                else if (b.state == 2 && b.enabled) Call(b, "OnEnable");
    }

    internal static void Wake(MonoBehaviour b) {
        if (loading || b.state != 0 || b.destroyed || !b.gameObject.activeInHierarchy) return;
        b.state = 1;
        Call(b, "Awake");
        b.state = 2;
        if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
    }

    internal static void Kill(Object o) {
        if (o == null) return;
        if (o is GameObject g) {
            g.SetActive(false);
            g.transform.SetParent(null);
            foreach (GameObject x in Tree(g).ToList()) {
                foreach (Component c in x.components) c.destroyed = true;
                x.destroyed = true;
                objects.Remove(x);
            }
        } else if (o is Transform) {
            Kill(((Component)o).gameObject);
        } else if (o is Component c) {
            if (c is MonoBehaviour b && b.state == 2 && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        } else {
            o.destroyed = true;
        }
    }

    internal static bool Step(IEnumerator routine) {
        try { return routine.MoveNext(); }
        catch (Exception e) { Debug.LogError(e); return false; }
    }

    internal static void Call(MonoBehaviour b, string method) {
        MethodInfo m = Method(b.GetType(), method, null);
        if (m != null) Invoke(b, m, null);
    }

    internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args) {
        try { return m.Invoke(b, args); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
    }

    // The instance method of that name, public or private, declared on the type or a base class,
    // taking no argument (argument null) or one of the argument's type.
    internal static MethodInfo Method(Type type, string name, Type argument) {
        if (methods.TryGetValue((type, name, argument), out MethodInfo found)) return found;
        for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && (argument == null ? m.GetParameters().Length == 0
                    : m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(argument)));
        return methods[(type, name, argument)] = found;
    }
}

public static class Time {
    public static float deltaTime { get { return 0.02f; } }
    public static float time { get; internal set; }
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public enum KeyCode { None = 0, Escape = 27 }

public struct Touch {
    public TouchPhase phase { get; set; }
    public Vector2 position { get; set; }
}

public static class Input {
    internal static List<KeyCode> keys = new List<KeyCode>();
    public static Touch[] touches { get; internal set; } = new Touch[0];
    public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
}

public enum SystemLanguage { English, Italian, Portuguese, Russian, Unknown }

public static class Application {
    public static string loadedLevelName { get; internal set; }
    public static SystemLanguage systemLanguage {
        get { return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown; }
    }
    // The scene changes at the end of the frame.
    public static void LoadLevel(string name) { Host.pendingLevel = name; }
    public static void OpenURL(string url) { Host.log("OpenURL " + url); }
    public static void Quit() { Host.log("Quit"); }
}

// Kept for the process.
public static class PlayerPrefs {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
    public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
    public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
    public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static void SetFloat(string key, float value) { values[key] = value; }
    public static void SetString(string key, string value) { values[key] = value; }
    public static void DeleteAll() { values.Clear(); }
}

public static class Debug {
    public static void Log(object message) { Host.log("Log " + message); }
    public static void LogError(object message) { Host.log("Error " + message); }
}

public static class Resources {
    // There are no assets in this stand-in.
    public static Object Load(string path) { return null; }
}

public static class Screen {
    public static int width { get { return 800; } }
    public static int height { get { return 480; } }
}
}
