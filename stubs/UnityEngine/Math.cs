// Stand-in for the Unity engine: its vector, math, time and log types, only as far as the scripts use them.
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>
/// == and != on this record compare exactly, unlike Unity's Vector3 operators, which allow a tiny
/// difference.
/// </summary>
public record struct Vector3(float x, float y, float z) {
    public float this[int index] {
        get => index switch { 0 => x, 1 => y, 2 => z, _ => throw new IndexOutOfRangeException() };
        set {
            switch (index) {
                case 0: x = value; break;
                case 1: y = value; break;
                case 2: z = value; break;
                default: throw new IndexOutOfRangeException();
            }
        }
    }

    public Vector3 normalized {
        get {
            var length = MathF.Sqrt(x * x + y * y + z * z);
            return length > 0f ? this / length : this;
        }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    // t is clamped to 0..1.
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + Mathf.Clamp(t, 0f, 1f) * (b - a);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public static class Mathf {
    public const float PI = MathF.PI;
    public static float Sin(float f) => MathF.Sin(f);
    public static float Abs(float f) => MathF.Abs(f);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}

/// <summary>
/// deltaTime is fixed at 0.02 here, while Unity's follows the real frame time outside FixedUpdate.
/// </summary>
public static class Time {
    // Every frame is one fixed step.
    public static float deltaTime => 0.02f;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}
