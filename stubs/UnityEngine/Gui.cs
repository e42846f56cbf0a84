// Stand-in for the Unity engine (not the engine itself): the immediate GUI draws nothing; labels
// are written down for the host, and a button answers the click that the host queued for the
// frame when it falls in the button's rectangle under the current matrix and group.
using System.Collections.Generic;

namespace UnityEngine {

public enum EventType { Repaint }

public class Event {
    public static Event current { get; internal set; }
    public EventType type;
}

public class GUIContent { }

public class GUIStyleState {
    public Texture2D background;
}

public class GUIStyle {
    public GUIStyleState normal = new GUIStyleState();
    public int fontSize;
    public Font font;
}

public class GUISkin : Object {
    public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
}

public static class GUI {
    static readonly GUISkin defaultSkin = new GUISkin();
    static GUISkin mSkin;
    static readonly Stack<Vector2> groups = new Stack<Vector2>();
    internal static Vector2? click;

    public static GUISkin skin { get { return mSkin; } set { mSkin = value ?? defaultSkin; } }
    public static Matrix4x4 matrix;
    public static Color color;
    public static int depth;

    // Each OnGUI call starts from the default state.
    internal static void Reset() {
        skin = null;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
        color = Color.white;
        depth = 0;
        groups.Clear();
    }

    public static void Box(Rect position, GUIContent content) { }
    public static void Label(Rect position, Texture2D image) { }
    public static void Label(Rect position, string text) { Host.labels.Add(text); }
    public static void Label(Rect position, string text, GUIStyle style) { Host.labels.Add(text); }

    public static bool Button(Rect position, Texture2D image) {
        if (click == null) return false;
        Vector2 p = matrix.InversePoint(click.Value);
        foreach (Vector2 g in groups) { p.x -= g.x; p.y -= g.y; }
        if (!position.Contains(p)) return false;
        click = null;
        return true;
    }

    public static void BeginGroup(Rect position) { groups.Push(new Vector2(position.x, position.y)); }
    public static void EndGroup() { groups.Pop(); }
}
}
