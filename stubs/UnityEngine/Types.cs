// Stands in for the Unity engine: its values, time, randomness, input and PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal N.Vector3 n => new(x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.n + b.n);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.n - b.n);
    public static Vector3 operator *(Vector3 a, float d) => new(a.n * d);
}

public struct Quaternion
{
    const float Degree = MathF.PI / 180;
    N.Quaternion q;

    // like Unity, turns about z, then x, then y
    public static Quaternion Euler(float x, float y, float z) =>
        new() { q = N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree) };

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        var f = N.Vector3.Normalize(forward.n);
        var r = N.Vector3.Normalize(N.Vector3.Cross(upwards.n, f));
        var u = N.Vector3.Cross(f, r);
        return new() { q = N.Quaternion.CreateFromRotationMatrix(new(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)) };
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
        new() { q = N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)) };

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => new(N.Vector3.Transform(point.n, rotation.q));
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new(1, 0, 0, 1);
}

// each frame is a fixed step of game time
public static class Time
{
    /// <summary>
    /// A fixed step, unlike Unity, where deltaTime follows the real length of each frame.
    /// </summary>
    public const float deltaTime = 0.02f;
    public static float time => Engine.frame * deltaTime;
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public enum TouchPhase { Began }

public struct Touch
{
    public TouchPhase phase;
}

public static class Input
{
    // the host presses the mouse button, or begins a touch, for one frame
    public static bool click, touch;
    public static int touchCount => touch ? 1 : 0;
    public static bool GetMouseButtonDown(int button) => button == 0 && click;
    /// <summary>
    /// The index is ignored and the phase is always Began, unlike Unity, which throws for an index
    /// outside touchCount.
    /// </summary>
    public static Touch GetTouch(int index) => new() { phase = TouchPhase.Began };
}

// kept in a file in the working directory, so that values outlive the program
public static class PlayerPrefs
{
    const string Path = "PlayerPrefs.txt";

    static string[] Lines() => File.Exists(Path) ? File.ReadAllLines(Path) : [];

    public static int GetInt(string key, int defaultValue)
    {
        var line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
        return line == null ? defaultValue : int.Parse(line[(key.Length + 1)..]);
    }

    public static void SetInt(string key, int value) =>
        File.WriteAllLines(Path, Lines().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value));
}

public class RangeAttribute : Attribute
{
    /// <summary>
    /// The bounds are dropped, unlike Unity's attribute, which keeps them as fields.
    /// </summary>
    public RangeAttribute(float min, float max) { }
}

public class HideInInspector : Attribute;
