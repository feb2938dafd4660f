/*
 * Keeps one persistent set of sounds. The first instance survives scene loads, later copies
 * destroy themselves, and each Sound gets its own AudioSource configured from its settings.
 */
using UnityEngine;

public class AudioManager: MonoBehaviour
{
    public static AudioManager instance;
    public Sound[] sounds;

    void Awake()
    {
        if (instance==null)
        {
            instance = this;
        }    
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;

        }
    }

    void Start()
    {
        Play("musicaJuego");
    }

     /// <summary>
     /// The name must exactly match the name of a Sound entry.
     /// </summary>
     public void Play(string name)
     {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
     }
}
