/*
 * Loads the saved record, last score and five on/off options from PlayerPrefs in Awake and exposes
 * them as two plain objects, StatisticsData and OptionsData. Changes to those objects reach
 * storage only when SaveStatisticsData or SaveOptionsData is called. Loading options also copies
 * the vibration switch into Vibrations.active, which a later SetVibrations call does not update.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    #region Variables
    public static DataManager Instance;

    public StatisticsData StatisticsData { get; private set; }
    public OptionsData OptionsData { get; private set; }
    #endregion Variables

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        LoadStatisticsData();
        LoadOptionsData();
    }

    void LoadStatisticsData()
    {
        bool success;
        // A missing key reads as 0, so a first run starts with record and last score both at 0.
        this.StatisticsData = new StatisticsData(DataOperations.LoadInt("record", out success), DataOperations.LoadInt("lastScore", out success));
    }

    public void SaveStatisticsData()
    {
        DataOperations.Save("record", this.StatisticsData.GetRecord());
        DataOperations.Save("lastScore", this.StatisticsData.GetLastScore());
    }

    void LoadOptionsData()
    {
        this.OptionsData = new OptionsData();
        this.OptionsData.SetMusic(LoadOption("music"));
        this.OptionsData.SetSFX(LoadOption("sfx"));
        this.OptionsData.SetNotif(LoadOption("notif"));
        this.OptionsData.SetSnow(LoadOption("snow"));
        this.OptionsData.SetVibrations(LoadOption("vibrations"));
        Vibrations.active = this.OptionsData.IsVibrationActive();
    }

    public void SaveOptionsData()
    {
        DataOperations.Save("music", this.OptionsData.IsMusicActive());
        DataOperations.Save("sfx", this.OptionsData.IsSFXActive());
        DataOperations.Save("notif", this.OptionsData.IsNotifActive());
        DataOperations.Save("snow", this.OptionsData.IsSnowActive());
        DataOperations.Save("vibrations", this.OptionsData.IsVibrationActive());
    }

    //all options are on for a new player
    bool LoadOption(string key)
    {
        bool success;
        bool active = DataOperations.LoadBool(key, out success);
        // Returns false only for a key that exists with a value other than 1. For example, music
        // stored as 0 gives false, while no music key gives success false and so true.
        return active || !success;
    }
}

public class StatisticsData
{
    private int record;
    private int lastScore;

    public StatisticsData(int record, int lastScore)
    {
        this.record = record;
        this.lastScore = lastScore;
    }

    public int GetRecord()
    {
        return this.record;
    }

    public int GetLastScore()
    {
        return this.lastScore;
    }

    /// <summary>
    /// Always overwrites lastScore but raises record only on a strictly higher score: with record
    /// 50, a score of 50 leaves it at 50 and a score of 60 sets it to 60.
    /// </summary>
    public void CheckRecord(int score)
    {
        this.lastScore = score;
        if (score > this.record)
        {
            this.record = score;
        }
    }
}

public class OptionsData
{
    private bool music, sfx, notif, snow, vibrations;

    public bool IsMusicActive() { return this.music; }
    public bool IsSFXActive() { return this.sfx; }
    public bool IsNotifActive() { return this.notif; }
    public bool IsSnowActive() { return this.snow; }
    public bool IsVibrationActive() { return this.vibrations; }

    public void SetMusic(bool active) { this.music = active; }
    public void SetSFX(bool active) { this.sfx = active; }
    public void SetNotif(bool active) { this.notif = active; }
    public void SetSnow(bool active) { this.snow = active; }
    public void SetVibrations(bool active) { this.vibrations = active; }
}
