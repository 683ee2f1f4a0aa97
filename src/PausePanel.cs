/*
 * Handles the pause menu buttons. Resume hides the panel and runs the Counter countdown before
 * GameController.Play unpauses. Restart hands over to TryAgain. Exit returns to the menu and
 * resets animations, idle poses and statistics. Each time the panel is shown, the exit button
 * stays hidden until the ice tutorial is complete.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class PausePanel : MonoBehaviour
{
    GameController GameController;
    #region Variables

    public Button resume;
    public Button restart;
    public Button settings;
    public Button exitBtn;
    public GameObject exit;

    #endregion Variables

    void Start()
    {
        // Read in Start, after every Awake has run, so GameController's Instance is already
        // assigned.
        this.GameController = GameController.Instance;
        this.resume.GetComponent<Button>().onClick.AddListener(Resume);
        this.restart.GetComponent<Button>().onClick.AddListener(Restart);
        this.settings.GetComponent<Button>().onClick.AddListener(Settings);
        this.exitBtn.GetComponent<Button>().onClick.AddListener(Exit);
    }

    /// <summary>
    /// OnEnable runs on every show, so the exit button reflects the current tutorial state each
    /// time.
    /// </summary>
    private void OnEnable() {
        CheckTutorial();
    }

    private void Resume()
    {
        this.gameObject.SetActive(false);
        FindObjectOfType<Counter>().StartCounting(GameController.Play);
    }

    private void Restart()
    {
        this.gameObject.SetActive(false);
        GameController.TryAgain();
    }

    private void Settings()
    {

    }

    private void Exit()
    {  
        // ExitToMenu ends the run first; the animation, pose and statistics resets follow it.
        GameController.ExitToMenu();
        FindObjectOfType<PauseSpineAnimations>().PauseAnimations(false);
        PlayerController.Instance.SetIdleAnimations();
        PlayerStatistics.Instance.ResetValues();
    }

    private void CheckTutorial() {
        if (!TutorialController.IsComplete("Tutorial_ice"))
        {
            this.exit.SetActive(false);
        }
        else {
            this.exit.SetActive(true);
        }
    }
}
