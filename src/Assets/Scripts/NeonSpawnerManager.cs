/*
 * Spawns barrier prefabs in timed waves and raises the difficulty level between waves. Update
 * counts down three timers: contador gates each spawn, tiempoNextOleada ends a 15-second wave, and
 * contadorIntermedio runs a 3-second pause, after which subirNivel applies the next level.
 * subirNivel sets the barrier speed handed to each spawned BarreraPadre, the floor scroll speed on
 * desplazamientoSuelo and the range for the random spawn interval. spawnBarrera draws a random
 * prefab and, from the second spawn on, runs Control to replace a prefab that has repeated too
 * often.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NeonSpawnerManager : MonoBehaviour
{
    public Transform spawnPoint;
    public GameObject[] barreras;

    /// <summary>
    /// Cleared when a wave's time runs out and set again when the next wave starts.
    /// </summary>
    public bool spawnear = true;
    private float contador;
    private float tiempoNextOleada;
    private float speedBarrera;
    private float speedSuelo;
    
    /// <summary>
    /// Bounds for the random wait between spawns; subirNivel sets them for each level.
    /// </summary>
    private float contadorMin;
    private float contadorMax;

    private int nivel;
    private desplazamientoSuelo refSuelo;
    private float contadorIntermedio;

    
    //RANDOM----
    private int repeticiones;
    private int indexActual;
    private int indexAnterior;
    private int nuevoIndex;
    /// <summary>
    /// Index actually passed to Instantiate; Control may overwrite the random draw stored here.
    /// </summary>
    private int indexListo;
    /// <summary>
    /// False until the first spawn, which has no earlier index to compare against.
    /// </summary>
    private bool spawneado;

    void Awake(){
        // Awake runs before Start, so the level 1 values are in place before the first spawn. A
        // desplazamientoSuelo must exist in the scene, or subirNivel fails on refSuelo.
        refSuelo = FindObjectOfType<desplazamientoSuelo>();
        subirNivel(1);
    }

    void Start()
    {
        // The first barrier appears about one second after start. Each wave lasts 15 seconds, and
        // the pause between waves lasts 3 seconds.
        contador = 1f;
        tiempoNextOleada = 15f;
        contadorIntermedio = 3;
    }

    void Update()
    {
       // At most one spawn happens per frame, whenever the interval timer has run out during a
       // wave.
       if (contador <= 0 && spawnear){
            spawnBarrera();
       }
       // When the wave time is up, spawning stops and the 3-second pause counts down. At the end
       // of the pause the level goes up by one and a new 15-second wave begins.
       if (tiempoNextOleada <= 0){
            spawnear = false;
            if (spawnear == false){
                contadorIntermedio -= Time.deltaTime;
                if (contadorIntermedio < 0){
                    subirNivel(nivel + 1);
                    tiempoNextOleada = 15f;
                    spawnear = true;
                    contadorIntermedio = 3;
                } 
            }
       }

       // Both timers keep falling during the pause, so contador is usually already below zero when
       // a wave resumes. For example, 0.8 left at the end of a wave becomes about -2.2 after the
       // pause, which gives a spawn on the first frame of the new wave.
       contador -= Time.deltaTime;
       tiempoNextOleada -= Time.deltaTime;
    }

    private void spawnBarrera(){
        // The integer Random.Range excludes its upper bound, so numero is a valid index from 0 to
        // barreras.Length - 1.
        int numero = Random.Range(0, barreras.Length);
        indexListo = numero;

        // StartCoroutine runs Control synchronously up to its first yield, so any replacement it
        // writes to indexListo is in place before the Instantiate below. The very first spawn
        // skips Control and only records its index.
        if (spawneado == true){
            StartCoroutine(Control(numero));
        }
        if (spawneado == false){
            indexActual = numero;
        }
        
        

        
        // The clone is placed at spawnPoint with the spawner's own rotation. The prefab needs a
        // first child and a BarreraPadre component.
        GameObject barreraClonada = Instantiate(barreras[indexListo], spawnPoint.position, transform.rotation);
        GameObject objetoRotador = barreraClonada.transform.GetChild(0).gameObject;
        // Only the child is turned, to a random whole-degree yaw from -25 to 24 with a fixed
        // 90-degree roll. The parent keeps the spawner's rotation, so it still travels along that
        // forward axis.
        objetoRotador.transform.rotation = Quaternion.Euler(0, Random.Range(-25,25), 90);
        barreraClonada.GetComponent<BarreraPadre>().speed = speedBarrera;
        // The next spawn waits a random time between the current level's bounds, for example 1 to
        // 2 seconds at level 1.
        contador = Random.Range(contadorMin, contadorMax);
        spawneado = true;
    }

    /// <summary>
    /// Each case from 1 to 18 sets the barrier speed, the floor speed (kept equal to each other)
    /// and the bounds of the spawn interval.
    /// </summary>
    private void subirNivel(int numeroNivel){
        switch(numeroNivel){
            case 1:
                speedBarrera = 3f;
                refSuelo.speed = 3f;
                contadorMin = 1;
                contadorMax = 2;
                break;
            
            case 2:
                speedBarrera = 3.5f;
                refSuelo.speed = 3.5f;
                contadorMin = 0.7f;
                contadorMax = 1;
                break;
            
            case 3:
                speedBarrera = 4f;
                refSuelo.speed = 4f;
                contadorMin = 0.7f;
                contadorMax = 0.9f;
                break;
            
            case 4:
                speedBarrera = 4.5f;
                refSuelo.speed = 4.5f;
                contadorMin = 0.6f;
                contadorMax = 0.8f;
                break;
            
            case 5:
                speedBarrera = 5f;
                refSuelo.speed = 5f;
                contadorMin = 0.6f;
                contadorMax = 0.8f;
                break;
            
            case 6:
                speedBarrera = 5f;
                refSuelo.speed = 5f;
                contadorMin = 0.5f;
                contadorMax = 0.7f;
                break;
            
            case 7:
                speedBarrera = 5.2f;
                refSuelo.speed = 5.2f;
                contadorMin = 0.5f;
                contadorMax = 0.7f;
                break;  
            
            case 8:
                speedBarrera = 5.2f;
                refSuelo.speed = 5.2f;
                contadorMin = 0.45f;
                contadorMax = 0.65f;
                break; 
            
            case 9:
                speedBarrera = 5.5f;
                refSuelo.speed = 5.5f;
                contadorMin = 0.42f;
                contadorMax = 0.62f;
                break;
            
            case 10:
                speedBarrera = 5.8f;
                refSuelo.speed = 5.8f;
                contadorMin = 0.4f;
                contadorMax = 0.6f;
                break; 
            
            case 11:
                speedBarrera = 6f;
                refSuelo.speed = 6f;
                contadorMin = 0.4f;
                contadorMax = 0.6f;
                break;
            
            case 12:
                speedBarrera = 6f;
                refSuelo.speed = 6f;
                contadorMin = 0.4f;
                contadorMax = 0.6f;
                break;
            
            case 13:
                speedBarrera = 6.2f;
                refSuelo.speed = 6.2f;
                contadorMin = 0.38f;
                contadorMax = 0.58f;
                break;

            case 14:
                speedBarrera = 6.5f;
                refSuelo.speed = 6.5f;
                contadorMin = 0.38f;
                contadorMax = 0.58f;
                break;

            case 15:
                speedBarrera = 6.5f;
                refSuelo.speed = 6.5f;
                contadorMin = 0.35f;
                contadorMax = 0.55f;
                break;

            case 16:
                speedBarrera = 6.6f;
                refSuelo.speed = 6.6f;
                contadorMin = 0.34f;
                contadorMax = 0.54f;
                break;
            
            case 17:
                speedBarrera = 6.7f;
                refSuelo.speed = 6.7f;
                contadorMin = 0.33f;
                contadorMax = 0.53f;
                break;
            
            case 18:
                speedBarrera = 7f;
                refSuelo.speed = 7f;
                contadorMin = 0.32f;
                contadorMax = 0.52f;
                break;
            
            
        }
        // Levels above 18 match no case, so the level 18 values stay in force while nivel keeps
        // counting up.
        nivel = numeroNivel;
    }

    /// <summary>
    /// Limits repeats of the same prefab. indexAnterior takes the last used index and indexActual
    /// the new draw. repeticiones counts draws equal to the one before and is cleared only when a
    /// replacement happens. Example: draws 2, 2 give one repeat, and a later 3, 3 gives the second,
    /// so that second 3 is replaced.
    /// </summary>
    public IEnumerator Control(int indexBarreraCO){
        indexAnterior = indexActual;
        indexActual = indexBarreraCO;
        if (indexAnterior == indexActual){
        repeticiones ++;
        }
        if (repeticiones >= 2){
            // nuevoIndex keeps its value between calls and is redrawn only while it equals the
            // previous index, so the replacement always differs from that index.
            while (nuevoIndex == indexAnterior){
                nuevoIndex = Random.Range(0, barreras.Length);
            }
            // The replacement also becomes indexActual, so the next repeat check compares against
            // the barrier that actually spawned.
            indexActual = nuevoIndex;
            indexListo = indexActual;
            repeticiones = 0;
        }
        yield return null;
    }

    
}
