/*
 * Runs the end-of-run panel. Init shows the rounded distance as the score and flags a new record
 * when the score beats the stored record. It then passes the score to the statistics data, saves
 * it, and plays confetti and a sound. Restart hides the panel and asks GameController to try
 * again; exit returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class EndPanel : MonoBehaviour
{
    #region Variables

    public static EndPanel Instance;

    public Button restart;
    public Button exit;
    public Button share;
    public int _score { get; private set; }
    public int _record { get; private set; }
    public int _lastScore { get; private set; }
    public TextMeshProUGUI score;
    public GameObject newRecord;
    public GameObject newRecordGlow;
    public AudioClip happyEnding;
    public ParticleSystem confetti;

    #endregion Variables

    void Awake()
    {
        if (Instance == null) {
            Instance = this;
        }

        this.restart.GetComponent<Button>().onClick.AddListener(Restart);
        this.exit.GetComponent<Button>().onClick.AddListener(Exit);
        this.share.GetComponent<Button>().onClick.AddListener(Share);
    }


    public void Init()
    {
        this.gameObject.SetActive(true);
        // The score is the distance rounded to whole metres; for example, 152.6 becomes 153.
        this._score = (int) Mathf.Round(FindObjectOfType<PlayerStatistics>().distance);
        // The record is read before CheckRecord runs, so the comparison below uses the previous
        // best.
        this._record = DataManager.Instance.StatisticsData.GetRecord();
        this._lastScore = DataManager.Instance.StatisticsData.GetLastScore();

        this.score.text = string.Format("{0}m", this._score);    

        // A score equal to the record does not count as a new record.
        if (this._score > this._record)
        {
            this.newRecord.SetActive(true);
            this.newRecordGlow.SetActive(true);
        }
        else
        {
            this.newRecord.SetActive(false);
            this.newRecordGlow.SetActive(false);
        }

        if (DataManager.Instance)
        {
            DataManager.Instance.StatisticsData.CheckRecord(this._score);
            DataManager.Instance.SaveStatisticsData();
        }

        this.confetti.Play();
        SFX.Instance.PlayOneShot(happyEnding);
    }

    private void Restart()
    {
        // Hidden before TryAgain so the panel is gone during the countdown.
        this.gameObject.SetActive(false);
        GameController.Instance.TryAgain();
    }

    private void Exit()
    {
        GameController.Instance.ExitToMenu();
    }

    private void Share()
    {

    }
}
