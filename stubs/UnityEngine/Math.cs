// Stand-in for the Unity engine (not the engine itself): vectors, rotations and the other math
// types, as the project's files use them (angles in degrees, Unity's left-handed axes).
using System;

namespace UnityEngine {

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y) : this(x, y, 0) { }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 down { get { return new Vector3(0, -1, 0); } }
    public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    public static Vector3 back { get { return new Vector3(0, 0, -1); } }

    public float magnitude { get { return MathF.Sqrt(Dot(this, this)); } }
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot(d, d) < 1e-10f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    /// <summary>
    /// Equals here goes through the approximate ==, so two vectors a tiny distance apart count as
    /// equal; in Unity, Equals compares the components exactly, and only == allows that tolerance.
    /// </summary>
    public override bool Equals(object o) { return o is Vector3 v && this == v; }
    public override int GetHashCode() { return HashCode.Combine(x, y, z); }
    /// <summary>
    /// Trailing zeros are dropped, so Vector3.right prints as (1, 0, 0), while Unity prints a fixed
    /// number of decimals for each component.
    /// </summary>
    public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }

    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public void Scale(Vector3 scale) { this = Scale(this, scale); }

    public static float Angle(Vector3 from, Vector3 to) {
        float d = from.magnitude * to.magnitude;
        if (d < 1e-15f) return 0;
        return MathF.Acos(Math.Clamp(Dot(from, to) / d, -1f, 1f)) * 180f / MathF.PI;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

    // A critically damped spring toward target that reaches it in about smoothTime.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
        float omega = 2f / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
        float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        Vector3 change = current - target;
        Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
        currentVelocity = (currentVelocity - temp * omega) * decay;
        Vector3 output = target + (change + temp) * decay;
        if (Dot(target - current, output - target) > 0) {
            output = target;
            currentVelocity = zero;
        }
        return output;
    }
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
        Vector3 n = axis.normalized;
        float half = angle * MathF.PI / 360f, s = MathF.Sin(half);
        return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
    }

    // Rotates about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
        Vector3 from = fromDirection.normalized, to = toDirection.normalized;
        float d = Vector3.Dot(from, to);
        if (d > 0.999999f) return identity;
        if (d < -0.999999f) {
            Vector3 axis = Vector3.Cross(Vector3.right, from);
            if (axis.magnitude < 1e-5f) axis = Vector3.Cross(Vector3.up, from);
            return AngleAxis(180f, axis);
        }
        Vector3 c = Vector3.Cross(from, to);
        Quaternion q = new Quaternion(c.x, c.y, c.z, 1 + d);
        float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2f;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public static bool operator ==(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f; }
    public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
    /// <summary>
    /// Equals uses the same dot-product test as ==, unlike Unity's Quaternion.Equals, which
    /// compares the four components exactly.
    /// </summary>
    public override bool Equals(object o) { return o is Quaternion q && this == q; }
    public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
}

// Holds a translation, rotation and scale, which is all that TRS builds.
public struct Matrix4x4 {
    Vector3 mPosition, mScale;
    Quaternion mRotation;

    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { mPosition = pos, mRotation = q, mScale = s }; }

    internal Vector2 InversePoint(Vector2 p) {
        Vector3 local = Quaternion.Inverse(mRotation) * ((Vector3)p - mPosition);
        return new Vector2(local.x / mScale.x, local.y / mScale.y);
    }
}

public static class Mathf {
    public static float Abs(float f) { return Math.Abs(f); }
    public static float Floor(float f) { return MathF.Floor(f); }

    // Gradient noise on the integer lattice, in 0..1.
    public static float PerlinNoise(float x, float y) {
        int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
        float fx = x - x0, fy = y - y0, u = Fade(fx), v = Fade(fy);
        float a = Lerp(Grad(x0, y0, fx, fy), Grad(x0 + 1, y0, fx - 1, fy), u);
        float b = Lerp(Grad(x0, y0 + 1, fx, fy - 1), Grad(x0 + 1, y0 + 1, fx - 1, fy - 1), u);
        // The gradients come from this stub's own lattice hash, so the same x and y give other
        // values than Unity's PerlinNoise. The result is clamped to 0..1 here, while Unity's can
        // fall slightly outside that range.
        return Math.Clamp((Lerp(a, b, v) + 1f) * 0.5f, 0f, 1f);
    }
    static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
    static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
    static float Grad(int ix, int iy, float dx, float dy) {
        uint h = (uint)(ix * 374761393 + iy * 668265263);
        h = (h ^ (h >> 13)) * 1274126177;
        switch ((h ^ (h >> 16)) & 3) {
            case 0: return dx + dy;
            case 1: return -dx + dy;
            case 2: return dx - dy;
            default: return -dx - dy;
        }
    }
}

public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1, 1, 1); } }
    public static Color red { get { return new Color(1, 0, 0); } }
    public static Color green { get { return new Color(0, 1, 0); } }
    public static Color blue { get { return new Color(0, 0, 1); } }
    public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
}
}
