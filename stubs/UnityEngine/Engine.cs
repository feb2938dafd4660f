// Stands in for the Unity engine's player loop and trigger physics; the host drives it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static List<GameObject> objects = new(), doomed = new();
    internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
    internal static List<(int frame, MonoBehaviour target, string method)> invokes = new();
    static HashSet<(Collider, Collider)> touching = new();
    internal static int frame;
    internal static bool building;

    internal static void Log(string line) => Console.WriteLine($"{Time.time:0.00} {line}");

    internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);

    internal static IEnumerable<T> Live<T>() => Live().SelectMany(g => g.components).OfType<T>();

    static bool Alive(Component component) => !component.gameObject.destroyed;

    // a new run of the program: no objects, no time
    public static void Reset()
    {
        objects.Clear(); doomed.Clear(); coroutines.Clear(); invokes.Clear(); touching.Clear();
        SceneManagement.SceneManager.pending = null;
        frame = 0;
    }

    public static void Run(float seconds)
    {
        for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
    }

    public static void Frame()
    {
        SceneManagement.SceneManager.Load();
        frame++;
        var behaviours = Live<MonoBehaviour>().ToList();
        var resumed = coroutines.ToList();
        foreach (var b in behaviours)
            if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
        Triggers();
        foreach (var b in behaviours)
            if (Alive(b)) Call(b, "Update");
        foreach (var i in invokes.Where(i => i.frame <= frame).ToList())
        {
            invokes.Remove(i);
            if (Alive(i.target)) Call(i.target, i.method);
        }
        foreach (var c in resumed)
            if (!Alive(c.owner) || !c.routine.MoveNext()) coroutines.Remove(c);
        foreach (var g in doomed)
        {
            g.transform.parent?.children.Remove(g.transform);
            Log("destroy " + g.name);
        }
        doomed.Clear();
        objects.RemoveAll(g => g.destroyed);
        Input.click = Input.touch = false;
    }

    // OnTriggerEnter goes to both objects when two colliders begin to overlap
    static void Triggers()
    {
        var colliders = Live<Collider>().ToList();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                // Overlap is judged by a sphere test on positions alone, so any two colliders can
                // trigger each other, unlike Unity, where a trigger message also needs a trigger
                // collider and a Rigidbody.
                if ((a.transform.position - b.transform.position).n.Length() <= a.radius + b.radius) now.Add((a, b));
            }
        foreach (var (a, b) in now.Except(touching))
        {
            Send(a.gameObject, "OnTriggerEnter", b);
            Send(b.gameObject, "OnTriggerEnter", a);
        }
        touching = now;
    }

    internal static void Awake(int first)
    {
        foreach (var g in objects.Skip(first).ToList()) Send(g, "Awake");
    }

    static void Send(GameObject g, string method, params object[] args)
    {
        foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            if (!g.destroyed) Call(b, method, args);
    }

    /// <summary>
    /// An exception thrown by a script leaves Frame here and stops the rest of that frame, unlike
    /// Unity, which logs the exception and goes on with the other scripts.
    /// </summary>
    static void Call(MonoBehaviour b, string method, params object[] args) =>
        b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

    internal static void Mark(GameObject g)
    {
        g.destroyed = true;
        foreach (var child in g.transform.children) Mark(child.gameObject);
    }

    internal static GameObject Clone(GameObject source, Transform parent)
    {
        var copy = new GameObject(source.name) { layer = source.layer };
        objects.Add(copy);
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.rotation = source.transform.rotation;
        if (parent != null) copy.transform.parent = parent;
        foreach (var c in source.components.Where(c => c is not Transform))
        {
            var component = (Component)c.Copy();
            component.gameObject = copy;
            copy.components.Add(component);
        }
        foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform);
        return copy;
    }
}
