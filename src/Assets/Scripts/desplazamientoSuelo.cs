/*
 * Scrolls the floor along its right axis at speed, which NeonSpawnerManager sets for each level,
 * and snaps it back to its start position once its world z reaches 0.37 or less.
 */
using UnityEngine;

public class desplazamientoSuelo : MonoBehaviour
{
    private Vector3 posicionInicial;
    private Renderer shaderSuelo;

    public float speed = 1f;

    void Start()
    {
        posicionInicial = transform.position;
        shaderSuelo = GetComponent<Renderer>();
    }

    void Update()
    {
        transform.position += transform.right * Time.deltaTime * speed;
        if (transform.position.z <= 0.37){
            transform.position = posicionInicial;
        }
    }
    
    public void cambiarTint (){
        shaderSuelo.material.shader = Shader.Find("_Color");
        shaderSuelo.material.SetColor("_SpecColor", Color.red);
    }
}
