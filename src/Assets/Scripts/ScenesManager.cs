/*
 * Waits on the title screen for the first tap reported by MobileInput, then marks the game as
 * started, sets the menuGroup CanvasGroup properties and loads the scene named juego.
 * isGameStarted stops later taps from loading it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesManager : MonoBehaviour
{
    public CanvasGroup menuGroup;
    public CanvasGroup gameMenuGroup;

    private bool isGameStarted = false;

    private void Update()
    {
        if (MobileInput.Instance.Tap() && !isGameStarted)
        {
            StartGame();
        }
    }
    private void StartGame()
    {
        isGameStarted = true;
        TurnOffMenu();
        SceneManager.LoadScene("juego");
        
    }

    private void TurnOnMenu()
    {
        menuGroup.alpha = 0;
        menuGroup.interactable = true;
        menuGroup.blocksRaycasts = true;
    }

    private void TurnOffMenu()
    {
        menuGroup.alpha = 1;
        menuGroup.interactable = false;
        menuGroup.blocksRaycasts = false;
    }
    
}
