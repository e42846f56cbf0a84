// Stand-in for the Unity engine (not the engine itself): what renders, animates or sounds holds its
// state and draws or plays nothing; WWW reads http(s) through HttpClient and files from disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine {

public class Texture2D : Object { }
public class Font : Object { }
public class AudioClip : Object { }

public class Material : Object {
    public Texture2D mainTexture;
}

public class Renderer : Component {
    public bool enabled = true;
    Material mMaterial;
    public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
}

public class TrailRenderer : Renderer {
    public float time = 5f;
}

public class TextMesh : Component {
    public string text;
}

public class ParticleSystem : Component {
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
}

public class Mesh : Object {
    Vector3[] mVertices = new Vector3[0];
    public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])value.Clone(); } }
    // Nothing reads normals or bounds in this stand-in.
    public void RecalculateNormals() { }
    public void RecalculateBounds() { }
}

public class MeshFilter : Component {
    public Mesh mesh = new Mesh();
}

// RequireComponent names it; it is no component.
public struct Plane { }

public class AnimationClip : Object {
    public float length;
}

public class AnimationState {
    public string name;
    public float length, speed = 1f;
}

public class Animation : Behaviour, IEnumerable {
    public bool playAutomatically = true;
    readonly List<AnimationState> mStates = new List<AnimationState>();
    AnimationState mPlaying;
    float mStart;

    public void AddClip(AnimationClip clip, string newName) { mStates.Add(new AnimationState { name = newName, length = clip.length }); }
    public bool Play() { return mStates.Count > 0 && Play(mStates[0].name); }
    public bool Play(string animation) {
        AnimationState state = mStates.Find(s => s.name == animation);
        if (state == null) return false;
        mPlaying = state;
        mStart = Time.time;
        return true;
    }
    public bool isPlaying { get { return mPlaying != null && (Time.time - mStart) * mPlaying.speed < mPlaying.length; } }
    public bool IsPlaying(string name) { return isPlaying && mPlaying.name == name; }
    public IEnumerator GetEnumerator() { return mStates.GetEnumerator(); }
}

public struct AnimatorStateInfo {
    readonly string mName;
    internal AnimatorStateInfo(string name) { mName = name; }
    public bool IsName(string name) { return mName == name; }
}

// A controller in its plainest form: the state that each bool parameter puts the animator in
// while it is set.
public class RuntimeAnimatorController {
    public readonly Dictionary<string, string> stateOfBool = new Dictionary<string, string>();
}

// Holds its parameters; with no controller it stays in its entry state.
public class Animator : Behaviour {
    public RuntimeAnimatorController runtimeAnimatorController;
    readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();
    public void SetBool(string name, bool value) { mBools[name] = value; }
    public bool GetBool(string name) { return mBools.TryGetValue(name, out bool value) && value; }
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
        if (runtimeAnimatorController != null)
            foreach (KeyValuePair<string, string> state in runtimeAnimatorController.stateOfBool)
                if (GetBool(state.Key)) return new AnimatorStateInfo(state.Value);
        return new AnimatorStateInfo(string.Empty);
    }
}

public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool mute, loop, playOnAwake = true;
    public float volume = 1f;
    public bool isPlaying { get; private set; }
    // A disabled source does not play.
    public void Play() { isPlaying = enabled; }
    public void Stop() { isPlaying = false; }
}

// Editor only: draws nothing.
public static class Gizmos {
    public static Color color;
    public static void DrawWireSphere(Vector3 center, float radius) { }
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
    public static void DrawLine(Vector3 from, Vector3 to) { }
}

// Fetches at once, but as in the engine the download is done only from the next frame on: until
// then error and texture are null, and a coroutine that yields it waits.
public class WWW {
    static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
    readonly byte[] mBytes;
    readonly string mError;
    readonly int mFrame = Host.frame;

    public WWW(string url) {
        try {
            if (url.StartsWith("http://") || url.StartsWith("https://")) mBytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            else mBytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
        } catch (Exception e) {
            mError = e.Message;
        }
    }

    public bool isDone { get { return Host.frame > mFrame; } }
    public string error { get { return isDone ? mError : null; } }
    public Texture2D texture { get { return isDone && mBytes != null ? new Texture2D() : null; } }
}
}
