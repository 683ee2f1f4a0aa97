/*
 * A game HUD driven by GameController events. The pause button requests a pause, and status
 * changes show the pause panel and hide the pausable objects. Game start hides the end panel, and
 * game end hides the pausable objects. Update keeps the pause button disabled until the ice
 * tutorial is complete.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    GameController GameController;

    public Button pauseButton;
    public GameObject disableOnPause;
    public GameObject pausePanel;
    public GameObject endPanel;

    private void Start()
    {
        pauseButton = pauseButton.GetComponent<Button>();
        pauseButton.onClick.AddListener(Pause);

        GameController = GameController.Instance;

        GameController.startGame += DisableEndPanel;
        GameController.endGame += GameController_endGame;
        GameController.checkPause += OnGameStatusChanged;

        // Both handlers run once after subscribing, so the HUD reflects the current state before
        // any event fires.
        OnGameStatusChanged();
        DisableEndPanel();
    }

    private void Update()
    {
        CheckTutorial();
    }

    void Pause()
    {
        GameController.Pause(true);
    }

    void OnGameStatusChanged()
    {
        SetObjectsActive(!GameController.pause);
        pausePanel.SetActive(GameController.pause);
    }

    #region Utilis
    public void SetObjectsActive(bool active)
    {
        disableOnPause.SetActive(active);
    }

    void DisableEndPanel()
    {
        endPanel.SetActive(false);
        SetObjectsActive(true);
    }

    private void GameController_endGame()
    {
	    SetObjectsActive(false);
    }
    #endregion

    #region Tutorial
    void CheckTutorial()
    {
	    if (TutorialController.IsComplete("Tutorial_ice"))
	    {
		    pauseButton.interactable = true;
	    }
	    else
	    {
		    pauseButton.interactable = false;
	    }
    }
    #endregion
}
