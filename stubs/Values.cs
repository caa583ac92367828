// Stand-in for the Unity engine: value types (vectors, rotations, matrices, colours, maths, random).
using System;
using System.Globalization;

namespace UnityEngine;

[Serializable]
public struct Vector2 : IEquatable<Vector2>
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 one => new Vector2(1, 1);
    public float sqrMagnitude => x * x + y * y;
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public bool Equals(Vector2 o) => x.Equals(o.x) && y.Equals(o.y);
    public override bool Equals(object o) => o is Vector2 v && Equals(v);
    public override int GetHashCode() => HashCode.Combine(x, y);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
}

[Serializable]
public struct Vector3 : IEquatable<Vector3>
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static float Angle(Vector3 a, Vector3 b)
    {
        double d = Math.Sqrt((double)a.sqrMagnitude * b.sqrMagnitude);
        if (d < 1e-15) return 0;
        return (float)(Math.Acos(Math.Clamp(Dot(a, b) / d, -1, 1)) * 180 / Math.PI);
    }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public bool Equals(Vector3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
    public override bool Equals(object o) => o is Vector3 v && Equals(v);
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

[Serializable]
public struct Quaternion : IEquatable<Quaternion>
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Unity's order: rotate about z, then x, then y.
    public static Quaternion Euler(float ex, float ey, float ez) =>
        AngleAxis(ey, Vector3.up) * AngleAxis(ex, Vector3.right) * AngleAxis(ez, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        Vector3 n = axis.normalized; double h = angle * Math.PI / 360; float s = (float)Math.Sin(h);
        return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
    }
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public Vector3 eulerAngles
    {
        get
        {
            // Matrix elements of the rotation, then the z-x-y decomposition.
            double xx = x * x, yy = y * y, zz = z * z, xy = x * y, xz = x * z, yz = y * z, wx = w * x, wy = w * y, wz = w * z;
            double m12 = 2 * (yz - wx);
            double ax, ay, az;
            double sx = Math.Clamp(-m12, -1, 1);
            ax = Math.Asin(sx);
            if (Math.Abs(sx) < 0.999999)
            {
                ay = Math.Atan2(2 * (xz + wy), 1 - 2 * (xx + yy));
                az = Math.Atan2(2 * (xy + wz), 1 - 2 * (xx + zz));
            }
            else
            {
                ay = Math.Atan2(-2 * (xz - wy), 1 - 2 * (yy + zz));
                az = 0;
            }
            return new Vector3(Norm(ax), Norm(ay), Norm(az));
        }
        set => this = Euler(value);
    }
    static float Norm(double rad)
    {
        double d = rad * 180 / Math.PI % 360;
        if (d < 0) d += 360;
        if (d > 360 - 1e-4 || d < 1e-4) d = 0;
        return (float)d;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = 2 * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public bool Equals(Quaternion o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
    public override bool Equals(object o) => o is Quaternion q && Equals(q);
    public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
}

[Serializable]
public struct Matrix4x4 : IEquatable<Matrix4x4>
{
    // Row-major storage: mRC.
    public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
    public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };
            public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s)
    {
        Vector3 cx = q * new Vector3(s.x, 0, 0), cy = q * new Vector3(0, s.y, 0), cz = q * new Vector3(0, 0, s.z);
        return new Matrix4x4
        {
            m00 = cx.x, m10 = cx.y, m20 = cx.z, m01 = cy.x, m11 = cy.y, m21 = cy.z,
            m02 = cz.x, m12 = cz.y, m22 = cz.z, m03 = p.x, m13 = p.y, m23 = p.z, m33 = 1
        };
    }
    public bool Equals(Matrix4x4 o) => m00 == o.m00 && m01 == o.m01 && m02 == o.m02 && m03 == o.m03 && m10 == o.m10 && m11 == o.m11 && m12 == o.m12 && m13 == o.m13
        && m20 == o.m20 && m21 == o.m21 && m22 == o.m22 && m23 == o.m23 && m30 == o.m30 && m31 == o.m31 && m32 == o.m32 && m33 == o.m33;
    public override bool Equals(object o) => o is Matrix4x4 m && Equals(m);
    public override int GetHashCode() => HashCode.Combine(m00, m11, m22, m03, m13, m23);
}

public static class Mathf
{
    public const float PI = (float)Math.PI;
    public static float Abs(float v) => Math.Abs(v);
    public static float Sqrt(float v) => (float)Math.Sqrt(v);
    public static float Sin(float v) => (float)Math.Sin(v);
    public static float Cos(float v) => (float)Math.Cos(v);
    public static float Tan(float v) => (float)Math.Tan(v);
    public static float Atan(float v) => (float)Math.Atan(v);
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0, 1);
}

[Serializable]
public struct Color : IEquatable<Color>
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1);
    public static Color black => new Color(0, 0, 0);
    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public bool Equals(Color o) => r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
    public override bool Equals(object o) => o is Color c && Equals(c);
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

[Serializable]
public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

public static class Random
{
    /// <summary>
    /// Seeded with 0, so every run gives the same sequence. Unity seeds its generator differently
    /// at startup, and for the same InitState seed Unity produces a sequence different from
    /// System.Random's.
    /// </summary>
    internal static System.Random rng = new System.Random(0);
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
}
