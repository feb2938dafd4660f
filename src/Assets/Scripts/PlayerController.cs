/*
 * Turns the player between three coloured sides and settles each barrier collision by colour.
 * Every tap or click moves a target yaw by 120 degrees and cycles color through 1, 2 and 3 in
 * step, and Rotar eases the real rotation toward that target on every frame. In OnTriggerEnter, a
 * barrier on the layer that matches the current colour is destroyed for a point, an explosion, a
 * camera shake and a laser sound. Any mismatch plays the death sound and calls Morir.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public ParticleSystem explosionAzul;
    public ParticleSystem explosionAmarilla;
    public ParticleSystem explosionRosa;
    public ParticleSystem particulaMuerte1;
    public ParticleSystem particulaMuerte2;
    public ParticleSystem particulaMuerte3;
    public CameraShake cameraShake;

    bool tap;

    Quaternion rotacion;

    int valorAngulo;
    /// <summary>
    /// Takes the values 1, 2 or 3, which pair with barrier layers 8, 10 and 9 in OnTriggerEnter.
    /// </summary>
    int color = 1;

    private GameObject sistemaPuntos;

    //audio
    private AudioSource audioSource;
    public AudioClip laser;
    void Start()
    {
        transform.rotation = Quaternion.LookRotation(transform.right,  new Vector3(0, 90, 0));

        valorAngulo = -90;

        
        // Found by object name, so the scene must contain an object called sistemaPuntuacion that
        // carries SistemaPuntuacion.
        sistemaPuntos = GameObject.Find("sistemaPuntuacion");
    }


    void Update(){

        Rotar();

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                InputRotacion();
                CambioColor();
            }
        }

        if (Input.GetMouseButtonDown (0)){
            InputRotacion();
            CambioColor();
        } 
 
    }

    void Morir()
    {
        // GameManager ignores repeat GameOver calls, and the Destroy below takes effect at the end
        // of the frame.
        FindObjectOfType<GameManager>().GameOver();
        Instantiate(particulaMuerte1, transform.position, transform.rotation);
        Instantiate(particulaMuerte2, transform.position, transform.rotation);
        Instantiate(particulaMuerte3, transform.position, transform.rotation);

        Destroy(gameObject);
    }

    

    private void OnTriggerEnter(Collider col)
    {
        //COLORES---------------
        if (col.gameObject.layer == 9 && color != 3)
        {
            FindObjectOfType<AudioManager>().Play("muerteJugador");
            Morir();
        }
        if (col.gameObject.layer == 9 && color == 3){
            Destroy(col.gameObject);
            Instantiate(explosionAmarilla, new Vector3(0, -1.3f, -6.5f), transform.rotation); //EFECTO VISUAL
            // A magnitude of 0.3 keeps the camera's offsets within 0.03 units, and the shake lasts
            // 0.12 seconds.
            StartCoroutine(cameraShake.Shake(.12f, .3f));
            sistemaPuntos.GetComponent<SistemaPuntuacion>().subirPuntuación(1);
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = laser;
            audioSource.pitch = Random.Range(0.5f, 1.5f);
            audioSource.Play();
        }
        
        if (col.gameObject.layer == 8 && color != 1){
            FindObjectOfType<AudioManager>().Play("muerteJugador");
            Morir();
        }
        if (col.gameObject.layer == 8 && color == 1){
            Destroy(col.gameObject);
            Instantiate(explosionAzul, new Vector3(0, -1.3f, -6.5f), transform.rotation); //EFECTO VISUAL
            StartCoroutine(cameraShake.Shake(.12f, .3f));
            sistemaPuntos.GetComponent<SistemaPuntuacion>().subirPuntuación(1);
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = laser;
            audioSource.pitch = Random.Range(0.5f, 1.5f);
            audioSource.Play();
        }

        if (col.gameObject.layer == 10 && color != 2){
            FindObjectOfType<AudioManager>().Play("muerteJugador");
            Morir();
        }
        if (col.gameObject.layer == 10 && color == 2){
            Destroy(col.gameObject);
            Instantiate(explosionRosa, new Vector3(0, -1.3f, -6.5f), transform.rotation); //EFECTO VISUAL
            StartCoroutine(cameraShake.Shake(.12f, .3f));
            sistemaPuntos.GetComponent<SistemaPuntuacion>().subirPuntuación(1);
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = laser;
            audioSource.pitch = Random.Range(0.5f, 1.5f);
            audioSource.Play();
        }
    }

    private void InputRotacion(){
        // Each step turns the target yaw by another 120 degrees. Starting from -90, the targets
        // are 210, 330 and then 450 (the same as 90), so three taps make a full turn.
        valorAngulo = valorAngulo - 120;
        rotacion = Quaternion.Euler(0, -valorAngulo, 0);
     }

    private void Rotar(){
        // The Lerp factor is deltaTime × 9.9, about 0.165 per frame at 60 fps, so the turn eases
        // in over several frames.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotacion, Time.deltaTime * 9.9f);
    }

    private void CambioColor(){

        color ++;
        if (color > 3){
            color = 1;
        }
    }
}
