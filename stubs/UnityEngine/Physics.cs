// Stand-in for the Unity engine (not the engine itself): bodies and colliders hold their values
// and no solver moves them or finds contacts; the host hands collisions and triggers in as
// messages. Raycasts test the enabled colliders' world boxes and spheres. The camera draws nothing.
using System;
using System.Linq;

namespace UnityEngine {

public class Rigidbody : Component {
    public Vector3 velocity;
    public bool useGravity = true;
    public float drag;
    // A sleeping body is at rest.
    public void Sleep() { velocity = Vector3.zero; }
    /// <summary>
    /// An empty body in this stub, unlike Unity, where WakeUp forces a sleeping rigidbody awake.
    /// </summary>
    public void WakeUp() { }
}

public abstract class Collider : Component {
    public bool enabled = true;
    public bool isTrigger;
    // The distance along a unit direction to where the ray enters this collider.
    internal abstract bool Raycast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);
}

public class BoxCollider : Collider {
    /// <summary>
    /// The box is centred on the transform here, since this stub has no center offset, unlike
    /// Unity's BoxCollider, whose center field shifts it; the sphere below has none either.
    /// </summary>
    public Vector3 size = Vector3.one;

    internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) {
        Quaternion inverse = Quaternion.Inverse(transform.rotation);
        Vector3 s = transform.lossyScale, unscale = new Vector3(1 / s.x, 1 / s.y, 1 / s.z);
        Vector3 o = Vector3.Scale(inverse * (origin - transform.position), unscale), d = Vector3.Scale(inverse * direction, unscale);
        float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
        float near = float.NegativeInfinity, far = float.PositiveInfinity;
        int axis = 0;
        distance = 0;
        normal = Vector3.zero;
        for (int i = 0; i < 3; i++) {
            if (Math.Abs(ds[i]) < 1e-9f) {
                if (Math.Abs(os[i]) > half[i]) return false;
                continue;
            }
            float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
            if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
            far = Math.Min(far, Math.Max(t1, t2));
        }
        if (near < 0 || near > far) return false;
        float[] n = new float[3];
        n[axis] = ds[axis] > 0 ? -1 : 1;
        normal = transform.rotation * new Vector3(n[0], n[1], n[2]);
        distance = near;
        return true;
    }
}

public class SphereCollider : Collider {
    public float radius = 0.5f;

    internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) {
        Vector3 s = transform.lossyScale;
        float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        Vector3 toOrigin = origin - transform.position;
        float b = Vector3.Dot(toOrigin, direction), c = Vector3.Dot(toOrigin, toOrigin) - r * r;
        distance = -b - MathF.Sqrt(Math.Max(0, b * b - c));
        normal = (origin + direction * distance - transform.position).normalized;
        return c > 0 && b * b - c >= 0 && distance >= 0;
    }
}

public struct Ray {
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
    public Collider collider;
    public Vector3 point, normal;
    public float distance;
}

public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

    // The nearest enabled collider of an active object that the ray enters within distance.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
        hitInfo = new RaycastHit { distance = float.PositiveInfinity };
        Vector3 d = direction.normalized;
        foreach (Collider c in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
            if (c.enabled && c.Raycast(origin, d, out float t, out Vector3 n) && t <= distance && t < hitInfo.distance)
                hitInfo = new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t };
        return hitInfo.collider != null;
    }
}

public class Collision {
    public Collision(Collider collider, ContactPoint[] contacts) { this.collider = collider; this.contacts = contacts; }
    public readonly Collider collider;
    public readonly ContactPoint[] contacts;
    public GameObject gameObject { get { return collider.gameObject; } }
}

public struct ContactPoint {
    public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
    public readonly Vector3 point, normal;
}

// A plain orthographic view along +z that shows viewSize world units above and below its centre.
public class Camera : Behaviour {
    const float viewSize = 5f;

    public static Camera main {
        get {
            return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        }
    }

    /// <summary>
    /// Draws nothing in this stub, unlike Unity, where Render draws the camera's view at once.
    /// </summary>
    public void Render() { }

    public Ray ScreenPointToRay(Vector3 position) {
        float unit = Screen.height / 2f / viewSize;
        Vector3 p = transform.position;
        return new Ray(new Vector3(p.x + (position.x - Screen.width / 2f) / unit, p.y + (position.y - Screen.height / 2f) / unit, p.z), Vector3.forward);
    }

    internal Vector2 WorldToScreen(Vector3 world) {
        float unit = Screen.height / 2f / viewSize;
        Vector3 p = transform.position;
        return new Vector2(Screen.width / 2f + (world.x - p.x) * unit, Screen.height / 2f + (world.y - p.y) * unit);
    }
}
}
