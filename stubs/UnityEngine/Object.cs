// Stand-in for the Unity engine (not the engine itself): the object model. Objects, GameObjects,
// components and behaviours with their life cycle calls and messages; the frame loop is in Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

[AttributeUsage(AttributeTargets.Class)]
public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
    public readonly Type type;
    public RequireComponent(Type requiredComponent) { type = requiredComponent; }
}

public class Object {
    string mName;
    internal bool destroyed;

    public virtual string name { get { return mName; } set { mName = value; } }

    static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
    public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return !Dead(o); }
    public override bool Equals(object o) { return o is Object u ? this == u : o == null && Dead(this); }
    public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

    public static void Destroy(Object o, float t = 0f) { Host.destroyQueue.Add((o, Time.time + t)); }
    public static void DestroyImmediate(Object o) { Host.Kill(o); }
    /// <summary>
    /// Given an Object that is neither a GameObject nor a Component, such as a Material, the cast
    /// throws here, while Unity accepts any Object.
    /// </summary>
    public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).keep = true; }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        GameObject copy = Copy(source, null);
        copy.name = source.name + "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Host.Wake(copy);
        if (original is GameObject) return copy;
        return copy.components[source.components.IndexOf((Component)original)];
    }

    static GameObject Copy(GameObject source, Transform parent) {
        GameObject copy = new GameObject(source.name) { tag = source.tag };
        copy.SetActive(source.activeSelf);
        Transform t = copy.transform, s = source.transform;
        t.SetParent(parent);
        t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
        // Components are copied field by field. A field that pointed at another component or child
        // of the source still points at the source's, and lists and arrays stay shared with it.
        // Unity instead points references inside the copied hierarchy at the matching parts of the
        // copy.
        foreach (Component c in source.components.Skip(1)) copy.Attach(c.Clone());
        foreach (Transform child in s) Copy(child.gameObject, t);
        return copy;
    }

    public static Object[] FindObjectsOfType(Type type) {
        // Only components are searched, so FindObjectsOfType(typeof(GameObject)) returns an empty
        // array here, while Unity returns the active GameObjects.
        List<Component> found = Host.objects.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToList();
        Object[] result = (Object[])Array.CreateInstance(type, found.Count);
        for (int i = 0; i < found.Count; i++) result[i] = found[i];
        return result;
    }
}

public sealed class GameObject : Object {
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();
    internal bool keep;
    bool mActive = true;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) {
        this.name = name;
        Attach(new Transform());
        Host.objects.Add(this);
    }

    public Transform transform { get { return (Transform)components[0]; } }
    public bool activeSelf { get { return mActive; } }
    public bool activeInHierarchy { get { return mActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
    public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

    public void SetActive(bool value) {
        if (mActive == value) return;
        List<GameObject> tree = Host.Tree(this).Where(g => g.activeInHierarchy).ToList();
        mActive = value;
        if (value) { Host.Wake(this); return; }
        foreach (GameObject g in tree)
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.state == 2 && b.enabled) Host.Call(b, "OnDisable");
    }

    internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

    public Component AddComponent(Type type) {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (typeof(Component).IsAssignableFrom(r.type) && GetComponent(r.type) == null) AddComponent(r.type);
        Component c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        if (c is MonoBehaviour b) Host.Wake(b);
        return c;
    }
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component GetComponent(Type type) { return components.Find(c => !c.destroyed && type.IsInstanceOfType(c)); }
    public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
    public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    public Animation animation { get { return GetComponent<Animation>(); } }

    public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
    public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
    public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
    public void SendMessage(string methodName, object value, SendMessageOptions options) {
        if (Deliver(methodName, value) == 0 && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
    }

    public void BroadcastMessage(string methodName) {
        if (Host.Tree(this).Where(g => g.activeInHierarchy).Sum(g => g.Deliver(methodName, null)) == 0)
            Debug.LogError("BroadcastMessage " + methodName + " has no receiver on " + name);
    }

    int Deliver(string methodName, object value) {
        int count = 0;
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
            if (b.destroyed) continue;
            MethodInfo m = Host.Method(b.GetType(), methodName, value == null ? null : value.GetType());
            if (m == null) continue;
            count++;
            object result = Host.Invoke(b, m, value == null ? null : new[] { value });
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }
        return count;
    }

    /// <summary>
    /// The name must match exactly: a path such as "Parent/Child" finds nothing here, while Unity
    /// walks the hierarchy along it.
    /// </summary>
    public static GameObject Find(string name) { return Host.objects.Find(g => g.name == name && g.activeInHierarchy); }
    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) { return Host.objects.Find(g => g.tag == tag && g.activeInHierarchy); }
    public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

    public Renderer renderer { get { return gameObject.renderer; } }
    public Collider collider { get { return gameObject.collider; } }
    public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    public AudioSource audio { get { return gameObject.audio; } }
    public Animation animation { get { return gameObject.animation; } }

    public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

    public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
    public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
    public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }

    internal virtual Component Clone() { return (Component)MemberwiseClone(); }
}

public class Behaviour : Component {
    bool mEnabled = true;
    public bool enabled {
        get { return mEnabled; }
        set {
            if (mEnabled == value) return;
            mEnabled = value;
            if (this is MonoBehaviour b && b.state == 2 && gameObject.activeInHierarchy) Host.Call(b, value ? "OnEnable" : "OnDisable");
        }
    }
}

public class MonoBehaviour : Behaviour {
    // 0: not awake yet, 1: in Awake, 2: awake.
    internal int state;
    internal bool started;

    public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
    public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

    /// <summary>
    /// Returns nothing, while Unity's StartCoroutine returns a Coroutine that another coroutine can
    /// yield to wait for it.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) {
        if (Host.Step(routine)) Host.coroutines.Add((this, routine));
    }

    internal override Component Clone() {
        MonoBehaviour b = (MonoBehaviour)base.Clone();
        b.state = 0;
        b.started = false;
        return b;
    }
}

public class Transform : Component, IEnumerable {
    Vector3 mPosition;
    Quaternion mRotation = Quaternion.identity;
    Vector3 mScale = Vector3.one;
    Transform mParent;
    readonly List<Transform> mChildren = new List<Transform>();

    public Vector3 localPosition { get { return mPosition; } set { mPosition = value; } }
    public Quaternion localRotation { get { return mRotation; } set { mRotation = value; } }
    public Vector3 localScale { get { return mScale; } set { mScale = value; } }

    public Vector3 position {
        get { return mParent == null ? mPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, mPosition); }
        set { mPosition = mParent == null ? value : Vector3.Scale(Quaternion.Inverse(mParent.rotation) * (value - mParent.position), Inverse(mParent.lossyScale)); }
    }
    public Quaternion rotation {
        get { return mParent == null ? mRotation : mParent.rotation * mRotation; }
        set { mRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
    }
    public Vector3 lossyScale { get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); } }

    // Setting the parent keeps the world pose.
    public Transform parent {
        get { return mParent; }
        set {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            SetParent(value);
            position = p;
            rotation = r;
            mScale = mParent == null ? s : Vector3.Scale(s, Inverse(mParent.lossyScale));
        }
    }
    internal void SetParent(Transform value) {
        if (mParent != null) mParent.mChildren.Remove(this);
        mParent = value;
        if (value != null) value.mChildren.Add(this);
    }

    static Vector3 Inverse(Vector3 v) { return new Vector3(1f / v.x, 1f / v.y, 1f / v.z); }

    public int childCount { get { return mChildren.Count; } }
    /// <summary>
    /// Only direct children are matched by name, while Unity's Find and FindChild also follow a
    /// path such as "Arm/Hand".
    /// </summary>
    public Transform FindChild(string name) { return mChildren.Find(c => c.name == name); }
    public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }

    public void Rotate(float xAngle, float yAngle, float zAngle) { mRotation = mRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
    public void RotateAround(Vector3 point, Vector3 axis, float angle) {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
    public void Translate(Vector3 translation) { position = position + rotation * translation; }
}
}
