/*
 * Central singleton for the run's state. It owns the playing and pause flags, switches the menu
 * and game canvases, and raises the static startGame, endGame and checkPause events that other
 * components subscribe to. The start buttons run a Counter countdown that ends in Play, which
 * starts a new game or unpauses a running one. TryAgain and ExitToMenu both go through Reset,
 * which rebuilds the world and the player position. GameOver shows the end panel and stops the
 * world unless godMode is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{


    #region Variables
    public static GameController Instance;

    [Header("Tests")]
    public bool resetData;
    public bool godMode;
    public bool disableTutorial;
    public float speed;
    public int jumps = 0;

    [Header("First location")]
    public bool desert;
    public bool ice;

    [Header("Game controller")]
    public GameObject gameCanvas;
    public GameObject game_UI;
    public GameObject game_UI2;
    public GameObject menuCanvas;
    public Button startButton;
    public Button startTutorial;
    public EndPanel endPanel;
    public msg msg;
    #endregion Variables

    private void Awake()
    {
        // Only the first instance becomes Instance; later ones stay in the scene but are not
        // referenced through it.
        if (Instance==null)
        {
            Instance = this;
        }

        if (this.resetData)
        {
            // Wipes all saved PlayerPrefs at startup when resetData is ticked.
            PlayerPrefs.DeleteAll();
        }
    }

    public delegate void ChangeGameStatus();
    public bool pause { get; private set; }
    public bool playing { get; private set; }
    public static event ChangeGameStatus checkPause;
    public static event ChangeGameStatus endGame;
    public static event ChangeGameStatus startGame;

    void Start()
    {
        menuCanvas.SetActive(true);
        gameCanvas.SetActive(true);
        game_UI.SetActive(false);
        game_UI2.SetActive(false);

        this.startButton.onClick.AddListener(StartButtonListener);
        this.startTutorial.onClick.AddListener(StartButtonListener);
    }

    public void StartGame()
    {
        this.menuCanvas.SetActive(false);
        this.gameCanvas.SetActive(true);
        this.game_UI.SetActive(true);
        this.game_UI2.SetActive(true);
        this.playing = true;
        // Unpausing comes after playing is set, so any checkPause listener raised here already
        // sees a running game.
        Pause(false);

        // startGame is null when nothing has subscribed, so the check avoids invoking a null
        // delegate.
        if (startGame != null)
        {
            startGame();
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus only pauses; regaining focus leaves the game paused until Play is called.
        if (!hasFocus && playing) //lost focus
        {
           Pause(true);
        }
    }

    public void Pause(bool pause)
    {
        // Listeners are notified only on an actual change, so repeated calls with the same value
        // do nothing.
        if (this.pause != pause)
        {
            this.pause = pause;
            CDebug.Log("PAUSE: " + pause);
            if (checkPause != null)
            {
                checkPause();
            }
        }
    }

    public void GameOver()
    {
        if (!godMode)
        {
            // The playing check stops the end panel and endGame from firing twice for one run.
            if (this.playing)
            {
                this.playing = false;
                this.endPanel.Init();
                MovingObjects.Instance.StopWorld();
                if (endGame != null)
                {
                    endGame();
                }
            }
        }
    }

    public void TryAgain()
    {
        // Reset clears playing, so the countdown's call to Play starts a fresh game and raises
        // startGame.
        Reset();
        FindObjectOfType<Counter>().StartCounting(Play);
        PlayerController.Instance.SetIdleAnimations();
        FindObjectOfType<PauseSpineAnimations>().PauseAnimations(false);
        FindObjectOfType<Combo>().BreakCombo();

        FindObjectOfType<AvatarController>().CheckBiomeAndItems();
        
        PlayerStatistics.Instance.ResetValues();

        // Jump and trickle are unblocked here only after the ice tutorial is complete; otherwise
        // they stay as they were.
        if (TutorialController.IsComplete("Tutorial_ice"))
        {
            PlayerController.Instance.BlockJump(false);
            PlayerController.Instance.BlockTrickle(false);
        }
    }

    public void ExitToMenu()
    {
        // Reset has already cleared playing, so the GameOver call here neither shows the end panel
        // nor raises endGame.
        Reset();
        GameOver();
        menuCanvas.SetActive(true);
        gameCanvas.SetActive(true);
        game_UI.SetActive(false);
        game_UI2.SetActive(false);
    }

    private void Reset()
    {
        this.playing = false;

        FindObjectOfType<MovingObjects>().DestroyAll();
        FindObjectOfType<MovingObjects>().InitWorld();
        FindObjectOfType<BackgroundController>().ShowBackground(true);
        FindObjectOfType<ForegroundController>().DestroyAll();

        FindObjectOfType<MovingObjects>().ResetPosition();
        PlayerController.Instance.ResetPosition();
    }

    public void IncreaseSpeed()
    {
        // Speed stays within 1 to 15, and the new value is shown as a message.
        if (speed < 15)
        {
            speed++;
        }
        MSG(speed.ToString());
    }

    public void DescreaseSpeed()
    {
        if (speed > 1)
        {
            speed--;
        }
        MSG(speed.ToString());
    }

    public void MSG(string message)
    {
        this.msg.gameObject.SetActive(true);
        this.msg.MSG(message);
    }
    public void MSG(string message, Color32 color)
    {
        this.msg.gameObject.SetActive(true);
        this.msg.MSG(message, color);
    }

    /// <summary>
    /// Example: after Reset, playing is false and Play calls StartGame. While a run is paused, Play
    /// only resumes it.
    /// </summary>
    public void Play()
    {
        if (!playing)
        {
            StartGame();
        }
        else
        {
            if (pause)
            {
                Pause(false);
            }
        }
    }

    private void StartButtonListener()
    {
        FindObjectOfType<Counter>().StartCounting(Play);
    }


}
