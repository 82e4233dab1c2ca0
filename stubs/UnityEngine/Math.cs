// Stand-in written for this project: not Unity, only the math types and members that the scripts and
// the scene files call; rotations hand on to System.Numerics.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);

    /// <summary>
    /// Any index other than 0 or 1 gives z here, whereas Unity throws for an index outside 0 to 2.
    /// </summary>
    public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

    public float sqrMagnitude => x * x + y * y + z * z;

    public float magnitude => MathF.Sqrt(sqrMagnitude);

    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override bool Equals(object other) => other is Vector3 v && this == v;
    public override int GetHashCode() => (x, y, z).GetHashCode();
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

    internal Numerics.Vector3 ToNumerics() => new Numerics.Vector3(x, y, z);

    internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
}

public struct Quaternion
{
    Numerics.Quaternion value;

    public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };

    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

    /// <summary>The rotation whose forward (z) axis is forward and whose up leans to upwards.</summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Numerics.Vector3 z = Numerics.Vector3.Normalize(forward.ToNumerics());
        Numerics.Vector3 x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(upwards.ToNumerics(), z));
        Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
        Numerics.Matrix4x4 m = new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
        return new Quaternion { value = Numerics.Quaternion.CreateFromRotationMatrix(m) };
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
        new Quaternion { value = Numerics.Quaternion.Lerp(a.value, b.value, Math.Clamp(t, 0, 1)) };

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Numerics.Vector3.Transform(point.ToNumerics(), rotation.value));
}

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;
}

public static class Random
{
    static System.Random generator = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public static class Time
{
    /// <summary>
    /// This is a constant here, so every frame lasts 0.02 s; in Unity it is the measured duration
    /// of the last frame.
    /// </summary>
    public const float deltaTime = 0.02f;
}
