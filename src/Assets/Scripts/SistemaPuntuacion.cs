/*
 * Keeps the score for the current run and the best score stored in PlayerPrefs under HighScore,
 * and shows both in UI Text fields. Each subirPuntuación call updates the record once the score
 * passes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SistemaPuntuacion : MonoBehaviour
{
    public Text puntuacion;
    public Text highScore;

    public Text newhighscoreText;

    private int puntos;
    
    void Start()
    {
        highScore.text = PlayerPrefs.GetInt("HighScore",0).ToString();
    }

    public void subirPuntuación(int puntosSumar){
        puntos = puntos + puntosSumar;
        puntuacion.text = puntos.ToString();
        if (puntos > PlayerPrefs.GetInt("HighScore", 0)){
            PlayerPrefs.SetInt("HighScore", puntos);
            highScore.text = puntos.ToString();
        }
    }
    
}
