// Stands in for the Unity engine's scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    // the host registers a builder for each scene name
    public static Dictionary<string, Action> builders = new();
    internal static string pending;
    static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName) => pending = sceneName;

    // at the start of the next frame, all but the kept objects go and the scene is built
    internal static void Load()
    {
        if (pending == null) return;
        // Only the marked object is kept, not its children, unlike Unity.
        foreach (var g in Engine.objects.Where(g => !g.kept)) g.destroyed = true;
        Engine.objects.RemoveAll(g => g.destroyed);
        active.name = pending;
        pending = null;
        Engine.Log("load scene " + active.name);
        int first = Engine.objects.Count;
        Engine.building = true;
        builders[active.name]();
        Engine.building = false;
        Engine.Awake(first);
    }
}
