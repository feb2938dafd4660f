/*
 * Unity component whose Start and Update are both empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
