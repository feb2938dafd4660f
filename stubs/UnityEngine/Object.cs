// Stands in for the Unity engine: its objects, components and scripts, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    internal Object Copy() => (Object)MemberwiseClone();

    // clones the original's GameObject with its components, layer and children; awake at once
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        int first = Engine.objects.Count;
        var copy = Engine.Clone(original as GameObject ?? (original as Component).gameObject, null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Log("instantiate " + copy.name);
        Engine.Awake(first);
        return original is GameObject ? copy as T : copy.components.First(c => c.GetType() == original.GetType()) as T;
    }

    // stops the object and its children at once; they leave the scene at the end of the frame
    public static void Destroy(GameObject obj)
    {
        if (!obj.destroyed) Engine.doomed.Add(obj);
        Engine.Mark(obj);
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public int layer;
    internal List<Component> components = new();
    internal bool destroyed, kept;

    // made while a scene is built, it belongs to the scene; made outside, it is a prefab
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (Engine.building) Engine.objects.Add(this);
    }

    public Transform transform { get; }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    Transform parentTransform;
    internal List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.Euler(0, 0, 0);

    // a child follows its parent's position
    public Vector3 position
    {
        // Only the parent's position is added, not its rotation, unlike Unity.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    public Transform parent
    {
        get => parentTransform;
        // The local position is kept, so the world position moves. Unity keeps the world position.
        set { parentTransform = value; value.children.Add(this); }
    }

    public Transform GetChild(int index) => children[index];
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void Invoke(string methodName, float time) =>
        Engine.invokes.Add((Engine.frame + (int)MathF.Round(time / Time.deltaTime), this, methodName));

    // runs at once up to the first yield, then resumes once a frame
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
    }

    public static void print(object message) => Engine.Log(message.ToString());
}
