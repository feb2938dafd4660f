/*
 * Each frame moves the object back along its own forward axis at speed units per second;
 * NeonSpawnerManager sets speed for each level.
 */
using UnityEngine;

public class BarreraPadre : MonoBehaviour
{
    public float speed = 1f;
    void Start()
    {
        
    }

    void Update()
    {
        transform.position -= transform.forward * Time.deltaTime * speed;
    }
    private void OnTriggerEnter(Collider other) {
        
    }
}
