/*
 * Handles the end of a run. The first GameOver call schedules the score panel to appear after
 * restartDelay seconds, and later calls do nothing. Restart reloads the current scene and hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    bool jugadorMuerto;
    public CanvasGroup panelPuntuacion;

    public float restartDelay = 2f;
    
    public void GameOver (){
        if(jugadorMuerto == false){
            print("gameOver");
            jugadorMuerto = true;

            // Invoke finds the method by this string, so the string must keep matching
            // turnMenuOn's name.
            Invoke ("turnMenuOn", restartDelay);
        }
    }

    private void turnMenuOn (){
        panelPuntuacion.alpha = 1;
        panelPuntuacion.interactable = true;
        panelPuntuacion.blocksRaycasts = true;
    }

    public void Restart(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        panelPuntuacion.alpha = 0;
        panelPuntuacion.interactable = false;
        panelPuntuacion.blocksRaycasts = false;
    }
    

}
