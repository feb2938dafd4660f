/*
 * Reloads the active scene by name, restarting it from its initial state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class reiniciar : MonoBehaviour
{
    void Reiniciar(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
