using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Each test starts the game as example/ does and plays it through the engine's stand-in; one class, so one test at a time.
public class GameTests
{
    readonly StringWriter log = new();

    public GameTests()
    {
        // Removes any high score an earlier test stored; File.Delete does nothing when the file is
        // absent.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(log);
        NewRun();
    }

    static void NewRun()
    {
        Engine.Reset();
        // Engine.Reset leaves this static field alone, so it is cleared here before the menu is
        // built again.
        AudioManager.instance = null;
        Program.Start();
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    static void Tap(int times = 1)
    {
        for (; times > 0; times--) { Input.click = true; Engine.Frame(); }
    }

    /// <summary>
    /// One tap on the menu, then one frame to build the queued juego scene, so the player exists
    /// when Play returns.
    /// </summary>
    static void Play() { Tap(); Engine.Frame(); }

    static string Score => Find<SistemaPuntuacion>().puntuacion.text;

    /// <summary>
    /// line is a regular expression, so parentheses and backslashes in it must be escaped, as the
    /// callers do.
    /// </summary>
    int Count(string line) => Regex.Matches(log.ToString(), line).Count;

    // a bar of barreras[index] (azul, amarilla, rosa) meets the player in the next frame
    static void Hit(int index)
    {
        var jugador = Find<PlayerController>().transform;
        // The copy lands on the player's own position, so its bar sits at distance 0 from the
        // player and the next Frame sends OnTriggerEnter to both.
        Object.Instantiate(Find<NeonSpawnerManager>().barreras[index], jugador.position, jugador.rotation);
        Engine.Frame();
    }

    [Fact]
    public void TapOnTheMenuLoadsJuego()
    {
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Tap();
        Assert.False(Find<ScenesManager>().menuGroup.interactable);
        Engine.Frame();
        Assert.Equal("juego", SceneManager.GetActiveScene().name);
        Assert.Null(Find<ScenesManager>());
        Assert.NotNull(Find<PlayerController>());
    }

    [Fact]
    public void TapAndTouchTurnThePlayerAndStepItsColour()
    {
        Play();
        var jugador = Find<PlayerController>().transform;
        Input.touch = true;
        Engine.Run(1);
        // Frame clears Input.touch, so only the first of these 50 frames sees the touch; a forward
        // of (-0.5, 0, -0.866) is a turn of 210 degrees about y, since sin 210° = -0.5 and cos
        // 210° = -0.866.
        Assert.Equal(-0.5f, jugador.forward.x, 2);
        Assert.Equal(-0.866f, jugador.forward.z, 2);
        Hit(2);
        Assert.Equal("1", Score);
    }

    [Fact]
    public void MatchingBarrierBreaksAndScores()
    {
        Play();
        var camara = Find<CameraShake>().transform;
        var posicion = camara.position;
        Engine.Run(1.1f);
        // After 1.1 s the first barrier exists, and the layer of its bar tells its colour.
        int layer = Find<BarreraPadre>().transform.GetChild(0).gameObject.layer;
        Tap(layer == 8 ? 0 : layer == 10 ? 1 : 2); // the blue player turns pink, then yellow
        // Waits at most 300 frames, which is 6 s, for the barrier to reach the player.
        for (int i = 0; i < 300 && Score == "0"; i++) Engine.Frame();
        Assert.Equal("1", Score);
        // The camera moves off its starting point while it shakes and is back there within 0.3 s.
        Assert.NotEqual(posicion, camara.position);
        Engine.Run(0.3f);
        Assert.Equal(posicion, camara.position);
        Assert.Equal(1, Count(@"instantiate explosion\w+\(Clone\)"));
        Assert.Equal(1, Count("destroy barra"));
        Assert.Equal(1, Count("play laser"));
        Assert.Equal("1", Find<SistemaPuntuacion>().highScore.text);
        // GetInt reads the file, so this checks that the high score was written to disk.
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));
        Assert.NotNull(Find<PlayerController>());
    }

    [Fact]
    public void OtherColourKillsAndShowsThePanelLater()
    {
        Play();
        Hit(1);
        Assert.Null(Find<PlayerController>());
        Assert.Equal(1, Count("play muerteJugador"));
        Assert.Equal(1, Count("gameOver"));
        Assert.Equal(3, Count(@"instantiate particulaMuerte\d\(Clone\)"));
        var panel = Find<GameManager>().panelPuntuacion;
        // Counted from the fatal hit, the panel is still hidden after 1.9 s and fully shown and
        // clickable by 2.0 s.
        Engine.Run(1.9f);
        Assert.Equal(0, panel.alpha);
        Engine.Run(0.1f);
        Assert.Equal((1f, true, true), (panel.alpha, panel.interactable, panel.blocksRaycasts));
    }

    [Fact]
    public void RestartRebuildsJuegoWithTheStoredHighScore()
    {
        Play();
        Find<SistemaPuntuacion>().subirPuntuación(7);
        var gameManager = Find<GameManager>();
        gameManager.GameOver();
        // The panel is not interactable yet, so this Restart is ignored and the same GameManager
        // remains.
        Program.Restart();
        Engine.Frame();
        Assert.Same(gameManager, Find<GameManager>());
        // After 2 s the panel takes clicks, so this Restart rebuilds juego with a new GameManager.
        Engine.Run(2);
        Program.Restart();
        Engine.Frame();
        Assert.NotSame(gameManager, Find<GameManager>());
        Assert.Equal(0, Find<GameManager>().panelPuntuacion.alpha);
        Assert.Equal(("0", "7"), (Score, Find<SistemaPuntuacion>().highScore.text));
        // NewRun does not delete the file, so the high score of 7 comes back from PlayerPrefs.
        NewRun();
        Play();
        Assert.Equal("7", Find<SistemaPuntuacion>().highScore.text);
    }

    [Fact]
    public void FirstBarrierComesAfterOneSecondAtLevelOneSpeed()
    {
        Play();
        Engine.Run(0.95f);
        Assert.Null(Find<BarreraPadre>());
        // The first barrier appears between these two runs, about 1 s after juego starts.
        Engine.Run(0.1f);
        var barrera = Find<BarreraPadre>();
        Assert.Equal(3, barrera.speed);
        float z = barrera.transform.position.z;
        Engine.Frame();
        // Each frame the barrier moves toward -z by speed times deltaTime: 3 × 0.02 = 0.06.
        Assert.Equal(z - 3 * Time.deltaTime, barrera.transform.position.z, 4);
        var barra = barrera.transform.GetChild(0);
        // A forward z of at least cos 25°, about 0.906, means the bar points at most 25 degrees
        // away from +z.
        Assert.InRange(barra.forward.z, MathF.Cos(25 * MathF.PI / 180), 1);
    }

    [Fact]
    public void FloorScrollsLoopsAndTurnsRed()
    {
        Play();
        var suelo = Find<desplazamientoSuelo>();
        // inicio adds back the one step of 3 × 0.02 that Play's last frame took; after looping,
        // the floor is expected back at that z.
        float inicio = suelo.transform.position.z + 3 * Time.deltaTime, z = suelo.transform.position.z;
        Engine.Frame();
        Assert.Equal(z - 3 * Time.deltaTime, suelo.transform.position.z, 4);
        // Steps until z rises, which means the floor has jumped back; z then holds its last value
        // before the jump.
        for (int i = 0; i < 300 && suelo.transform.position.z <= z; i++) { z = suelo.transform.position.z; Engine.Frame(); }
        Assert.InRange(z, 0.37f, 0.37f + 3 * Time.deltaTime);
        Assert.Equal(inicio, suelo.transform.position.z, 4);
        suelo.cambiarTint();
        Assert.Equal(1, Count("color _SpecColor = Color { r = 1, g = 0, b = 0, a = 1 }"));
    }

    [Fact]
    public void OneAudioManagerLivesOnAndTheMusicStartsOnce()
    {
        var audio = Find<AudioManager>();
        Play();
        Assert.Same(audio, Find<AudioManager>());
        // The menu's AudioManager survives the load, and the single destroy line belongs to the
        // juego copy.
        Assert.Equal(1, Count("destroy audioManager"));
        Assert.Equal(1, Count("play musicaJuego pitch 1.00 loop"));
    }

    [Theory]
    [InlineData(0, 0, true)]
    [InlineData(1, 2, true)]
    [InlineData(2, 1, true)]
    [InlineData(0, 1, false)]
    [InlineData(1, 0, false)]
    [InlineData(2, 2, false)]
    public void OnlyThePlayersColourBreaksABar(int taps, int barrera, bool rompe)
    {
        Play();
        Tap(taps);
        Hit(barrera);
        Assert.Equal(rompe ? "1" : "0", Score);
        Assert.Equal(rompe, Find<PlayerController>() != null);
    }

    [Fact]
    public void GameOverCountsOnce()
    {
        Play();
        var gameManager = Find<GameManager>();
        gameManager.GameOver();
        Engine.Run(1);
        gameManager.GameOver();
        Engine.Run(1);
        // With alpha reset after the one gameOver, a second GameOver call must not show the panel
        // again.
        gameManager.panelPuntuacion.alpha = 0;
        Engine.Run(1);
        Assert.Equal(0, gameManager.panelPuntuacion.alpha);
        Assert.Equal(1, Count("gameOver"));
    }

    [Fact]
    public void HighScoreRisesOnlyWhenBeaten()
    {
        // Stored before Play, so the juego scene reads 5 when it is built.
        PlayerPrefs.SetInt("HighScore", 5);
        Play();
        var puntos = Find<SistemaPuntuacion>();
        Assert.Equal("5", puntos.highScore.text);
        puntos.subirPuntuación(1);
        Assert.Equal(("1", "5", 5), (puntos.puntuacion.text, puntos.highScore.text, PlayerPrefs.GetInt("HighScore", 0)));
        puntos.subirPuntuación(5);
        Assert.Equal(("6", "6", 6), (puntos.puntuacion.text, puntos.highScore.text, PlayerPrefs.GetInt("HighScore", 0)));
    }

    [Fact]
    public void WavesNeverRepeatAColourThreeTimesAndSpeedUp()
    {
        Play();
        Engine.Run(17.9f);
        // Destroying every barrier at 17.9 s makes the barrier found 0.6 s later a new one, whose
        // speed shows the faster wave.
        for (BarreraPadre b; (b = Find<BarreraPadre>()) != null;) Object.Destroy(b.gameObject);
        Engine.Run(0.6f);
        Assert.Equal((3.5f, 3.5f), (Find<BarreraPadre>().speed, Find<desplazamientoSuelo>().speed));
        Engine.Run(60);
        // Each time is the Time.time prefix that Engine.Log puts on the line.
        var barreras = Regex.Matches(log.ToString(), @"([\d.]+) instantiate (azul|amarilla|rosa)\(Clone\)")
            .Select(m => (time: float.Parse(m.Groups[1].Value), color: m.Groups[2].Value)).ToList();
        // No barrier is created between 15.1 s and 18 s, a pause before the faster wave.
        Assert.DoesNotContain(barreras, b => b.time > 15.1f && b.time < 18);
        Assert.Equal(3, barreras.Select(b => b.color).Distinct().Count());
        // No three barriers in a row share a colour.
        for (int i = 2; i < barreras.Count; i++)
            Assert.False(barreras[i].color == barreras[i - 1].color && barreras[i].color == barreras[i - 2].color);
    }
}
