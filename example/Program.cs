// Stands in for the Unity player and the scene files: builds the scenes from the game's scripts and runs frames from typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Builds the menu scene and prints one status line, then reads commands until input ends;
    /// every command that is recognised runs frames and prints the status again.
    /// </summary>
    static void Main()
    {
        Start();
        Status();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                // Frame reads click or touch during that frame's Update and clears both at its
                // end, so each tap or touch lasts exactly one frame.
                case "tap": Input.click = true; Engine.Frame(); break;
                case "touch": Input.touch = true; Engine.Frame(); break;
                // wait S runs S seconds of fixed 0.02 s frames, so wait 1 runs 50 frames; S is
                // parsed with the invariant culture, so it takes a dot as the decimal mark in any
                // locale.
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "restart": Restart(); break;
                // An unknown word prints the help line, and continue skips both the extra frame
                // and the status line.
                default: Console.WriteLine("commands: tap, touch, wait S, restart"); continue;
            }
            // LoadScene only queues a scene, which is built at the start of the next Frame, so
            // tap, touch and restart run one more frame before the status shows their effect; wait
            // has already run its frames.
            if (words[0] != "wait") Engine.Frame();
            Status();
        }
    }

    // registers the two scenes and loads "menu"; the prefabs are made outside any scene
    public static void Start()
    {
        // These are made outside any scene builder, so they never enter the engine's object list:
        // they get no Awake, Start or Update and serve only as originals for Instantiate.
        var barreras = new[] { Barrera("azul", 8), Barrera("amarilla", 9), Barrera("rosa", 10) };
        ParticleSystem Particula(string name) => new GameObject(name).AddComponent<ParticleSystem>();
        var explosiones = new[] { Particula("explosionAzul"), Particula("explosionAmarilla"), Particula("explosionRosa") };
        var muerte = new[] { Particula("particulaMuerte1"), Particula("particulaMuerte2"), Particula("particulaMuerte3") };

        // Each builder runs inside SceneManager.Load while Engine.building is set, so every
        // GameObject it creates joins the scene and is awakened once the builder returns.
        SceneManager.builders["menu"] = () =>
        {
            Add<MobileInput>("mobileInput");
            Add<ScenesManager>("scenesManager").menuGroup = Add<CanvasGroup>("menu");
            Audio();
        };
        SceneManager.builders["juego"] = () =>
        {
            Audio();
            // Add's second argument is the z position: the camera sits at -10, the floor at 10 and
            // the player at -6.5, and the spawn point is at z 6.
            var camara = Add<CameraShake>("camara", -10);
            var suelo = Add<desplazamientoSuelo>("suelo", 10);
            suelo.transform.rotation = Quaternion.Euler(0, 90, 0);
            suelo.gameObject.AddComponent<Renderer>();
            var spawner = Add<NeonSpawnerManager>("spawner");
            spawner.spawnPoint = new GameObject("spawnPoint").transform;
            spawner.spawnPoint.position = new Vector3(0, 0, 6);
            spawner.barreras = barreras;
            var jugador = Add<PlayerController>("jugador", -6.5f);
            jugador.gameObject.AddComponent<Collider>();
            jugador.gameObject.AddComponent<AudioSource>();
            (jugador.explosionAzul, jugador.explosionAmarilla, jugador.explosionRosa) = (explosiones[0], explosiones[1], explosiones[2]);
            (jugador.particulaMuerte1, jugador.particulaMuerte2, jugador.particulaMuerte3) = (muerte[0], muerte[1], muerte[2]);
            jugador.cameraShake = camara;
            jugador.laser = new AudioClip { name = "laser" };
            var puntos = Add<SistemaPuntuacion>("sistemaPuntuacion");
            puntos.puntuacion = Add<Text>("puntuacion");
            puntos.puntuacion.text = "0";
            puntos.highScore = Add<Text>("highScore");
            puntos.newhighscoreText = Add<Text>("newhighscoreText");
            // The panel starts hidden and does not take clicks, so Restart has no effect until the
            // panel becomes interactable.
            var panel = Add<GameManager>("gameManager").panelPuntuacion = Add<CanvasGroup>("panelPuntuacion");
            (panel.alpha, panel.interactable, panel.blocksRaycasts) = (0, false, false);
        };
        // The Frame after this builds the menu, sends Awake, and then calls Start and Update in
        // that same frame.
        SceneManager.LoadScene("menu");
        Engine.Frame();
    }

    // the score panel's button: its onClick calls GameManager.Restart while the panel takes clicks
    public static void Restart()
    {
        var gameManager = Object.FindObjectOfType<GameManager>();
        // The null check covers the menu scene, which has no GameManager; the interactable check
        // ignores the button while the panel is hidden.
        if (gameManager != null && gameManager.panelPuntuacion.interactable) gameManager.Restart();
    }

    /// <summary>
    /// Creates a named GameObject at (0, 0, z) and adds one T to it; inside a builder the object
    /// belongs to the scene, while outside one it stays a prefab.
    /// </summary>
    static T Add<T>(string name, float z = 0) where T : Component, new()
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(0, 0, z);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Of the two sounds, musicaJuego loops and muerteJugador plays once; each clip takes its
    /// sound's name, which AudioSource.Play then logs.
    /// </summary>
    static void Audio() => Add<AudioManager>("audioManager").sounds = new[] { Sound("musicaJuego", true), Sound("muerteJugador", false) };

    static Sound Sound(string name, bool loop) => new Sound { name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1, loop = loop };

    // a barrier of one colour: child 0 is the bar, with the collider and the colour's layer
    static GameObject Barrera(string color, int layer)
    {
        var barrera = new GameObject(color);
        barrera.AddComponent<BarreraPadre>();
        // Only the child bar carries the collider and the layer, so any overlap test finds the bar
        // and not its BarreraPadre parent.
        var barra = new GameObject("barra " + color) { layer = layer };
        barra.AddComponent<Collider>();
        // The bar keeps a localPosition of zero, so it always sits exactly at its parent's
        // position.
        barra.transform.parent = barrera.transform;
        return barrera;
    }

    static void Status()
    {
        var puntos = Object.FindObjectOfType<SistemaPuntuacion>();
        var gameManager = Object.FindObjectOfType<GameManager>();
        // The panel reads as shown only when alpha is exactly 1; a dash stands in for scenes that
        // have no score system, such as menu.
        Console.WriteLine($"{Time.time:0.00} scene {SceneManager.GetActiveScene().name} | puntuacion {puntos?.puntuacion.text ?? "-"} | highScore {puntos?.highScore.text ?? "-"} | panel {(gameManager?.panelPuntuacion.alpha == 1 ? "shown" : "hidden")}");
    }
}
