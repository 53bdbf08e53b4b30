// Stand-in for Unity (UnityEngine): vectors, quaternion, matrix, colour, rect, bounds, Mathf, Random.
using System;
using System.Globalization;

namespace UnityEngine;

public enum Space { World, Self }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public float this[int i] { get { return i == 0 ? x : y; } set { if (i == 0) x = value; else y = value; } }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);
    public float sqrMagnitude => x * x + y * y;
    public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
    public void Normalize() => this = normalized;
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override bool Equals(object o) => o is Vector2 && this == (Vector2)o;
    public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
    public override string ToString() => "(" + Mathf.F1(x) + ", " + Mathf.F1(y) + ")";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
    public float this[int i]
    {
        get { return i == 0 ? x : i == 1 ? y : z; }
        set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
    }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    public Vector3 normalized => Normalize(this);
    public void Normalize() => this = Normalize(this);
    public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object o) => o is Vector3 && this == (Vector3)o;
    public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
    public override string ToString() => "(" + Mathf.F1(x) + ", " + Mathf.F1(y) + ", " + Mathf.F1(z) + ")";
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        axis = axis.normalized; float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
    }
    // Unity's order: Z first, then X, then Y.
    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    public static Quaternion Inverse(Quaternion q)
    {
        float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
        if (n == 0) return identity;
        return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }
    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
    public static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
        Vector3 f = forward.normalized; if (f == Vector3.zero) return identity;
        Vector3 r = Vector3.Cross(up, f).normalized;
        if (r == Vector3.zero) r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward, f).normalized;
        Vector3 u = Vector3.Cross(f, r);
        return FromBasis(r, u, f);
    }
    // The rotation taking right, up, forward to r, u, f.
    internal static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
    {
        var q = System.Numerics.Quaternion.CreateFromRotationMatrix(new System.Numerics.Matrix4x4(r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1));
        return new Quaternion(q.X, q.Y, q.Z, q.W);
    }
    public Vector3 eulerAngles
    {
        get
        {
            Vector3 r = this * Vector3.right, u = this * Vector3.up, f = this * Vector3.forward;
            // matrix element m[row][col]: column 0 = r, 1 = u, 2 = f
            float m12 = f.y, ex, ey, ez;
            if (Math.Abs(m12) < 0.99999f) { ex = (float)Math.Asin(-m12); ey = (float)Math.Atan2(f.x, f.z); ez = (float)Math.Atan2(r.y, u.y); }
            else { ex = m12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2; ey = (float)Math.Atan2(-r.z, r.x); ez = 0; }
            return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
        }
        set { this = Euler(value); }
    }
    static float Wrap(float rad) { float d = Mathf.Repeat(rad * Mathf.Rad2Deg, 360f); return d >= 360f ? 0 : d; }
    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        // v + 2w(q x v) + 2 q x (q x v)
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2f;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

// m[row, column], points as columns; System.Numerics does the inverse.
public struct Matrix4x4
{
    System.Numerics.Matrix4x4 m;
    public static Matrix4x4 zero => new Matrix4x4();
    public static Matrix4x4 identity => new Matrix4x4 { m = System.Numerics.Matrix4x4.Identity };
    public Matrix4x4 inverse => System.Numerics.Matrix4x4.Invert(m, out var r) ? new Matrix4x4 { m = r } : zero;
    public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(m.M11 * p.x + m.M12 * p.y + m.M13 * p.z + m.M14, m.M21 * p.x + m.M22 * p.y + m.M23 * p.z + m.M24, m.M31 * p.x + m.M32 * p.y + m.M33 * p.z + m.M34);
    public static bool operator ==(Matrix4x4 a, Matrix4x4 b) => a.m == b.m;
    public static bool operator !=(Matrix4x4 a, Matrix4x4 b) => a.m != b.m;
    public override bool Equals(object o) => o is Matrix4x4 && this == (Matrix4x4)o;
    public override int GetHashCode() => m.GetHashCode();
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1) { }
    public static Color white => new Color(1, 1, 1, 1);
    public static Color clear => new Color(0, 0, 0, 0);
    public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
    public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
    public static Color operator *(float d, Color x) => x * d;
    public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
    public static bool operator !=(Color x, Color y) => !(x == y);
    public override bool Equals(object o) => o is Color && this == (Color)o;
    public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public float xMin { get { return x; } set { width += x - value; x = value; } }
    public float yMin { get { return y; } set { height += y - value; y = value; } }
    public float xMax { get { return x + width; } set { width = value - x; } }
    public float yMax { get { return y + height; } set { height = value - y; } }
    public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
    public bool Contains(Vector3 p) => Contains((Vector2)p);
    public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
    public static bool operator !=(Rect a, Rect b) => !(a == b);
    public override bool Equals(object o) => o is Rect && this == (Rect)o;
    public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode();
}

public struct Bounds
{
    public Vector3 center, extents;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
    public bool Intersects(Bounds o)
    {
        Vector3 a = min, b = max, c = o.min, d = o.max;
        return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
    }
    public void Encapsulate(Vector3 p)
    {
        Vector3 a = min, b = max;
        for (int i = 0; i < 3; i++) { a[i] = Math.Min(a[i], p[i]); b[i] = Math.Max(b[i], p[i]); }
        center = (a + b) * 0.5f; extents = (b - a) * 0.5f;
    }
}

public static class Mathf
{
    public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
    public const float Infinity = float.PositiveInfinity, Epsilon = float.Epsilon;
    internal static string F1(float f) => f.ToString("F1", CultureInfo.InvariantCulture);
    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
    public static float PingPong(float t, float length) { t = Repeat(t, length * 2f); return length - Math.Abs(t - length); }
    public static float DeltaAngle(float current, float target) { float d = Repeat(target - current, 360f); return d > 180f ? d - 360f : d; }
    public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);
    public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Tan(float f) => (float)Math.Tan(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float Sign(float f) => f >= 0f ? 1f : -1f;
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    { return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime); }
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
    { return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime); }
    // Critically damped spring, as Unity computes it.
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
    {
        smoothTime = Max(0.0001f, smoothTime);
        float omega = 2f / smoothTime, x = omega * deltaTime;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float change = current - target, originalTo = target, maxChange = maxSpeed * smoothTime;
        change = Clamp(change, -maxChange, maxChange);
        target = current - change;
        float temp = (currentVelocity + omega * change) * deltaTime;
        currentVelocity = (currentVelocity - omega * temp) * exp;
        float output = target + (change + temp) * exp;
        if (originalTo - current > 0f == output > originalTo)
        {
            output = originalTo;
            currentVelocity = deltaTime > 0 ? (output - originalTo) / deltaTime : 0;
        }
        return output;
    }
}

public static class Random
{
    static int _seed = Environment.TickCount;
    internal static System.Random rng = new System.Random(_seed);
    public static int seed { get { return _seed; } set { _seed = value; rng = new System.Random(value); } }
    public static float value => (float)rng.NextDouble();
    public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
}
