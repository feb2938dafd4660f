// Stands in for the Unity engine's physics, particles, sound, rendering and UI; sound and rendering are lines of text.
namespace UnityEngine;

// a sphere around the object's position
public class Collider : Component
{
    public float radius = 0.5f;
}

public class ParticleSystem : Component { }

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    public bool loop;

    public void Play() => Engine.Log($"play {clip.name} pitch {pitch:0.00}{(loop ? " loop" : "")}");
}

public class Renderer : Component
{
    public Material material = new();
}

public class Material
{
    public Shader shader;

    public void SetColor(string name, Color value) => Engine.Log($"color {name} = {value}");
}

public class Shader : Object
{
    /// <summary>
    /// This never gives null. Unity's Shader.Find gives null for a name it cannot find.
    /// </summary>
    public static Shader Find(string name) => new() { name = name };
}

public class CanvasGroup : Component
{
    public float alpha = 1;
    public bool interactable = true, blocksRaycasts = true;
}
