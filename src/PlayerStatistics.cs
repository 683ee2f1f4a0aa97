/*
 * Tracks lives, energy and distance for a run. Each frame that is playing and unpaused adds speed
 * × deltaTime to distance and the biome rate × deltaTime to energy. Lives and energy are clamped
 * between 0 and their maxima, and reaching zero of either while playing, outside god mode, kills
 * the player and ends the game. Values reset in Awake and on each startGame event.
 */
using UnityEngine;

public class PlayerStatistics : MonoBehaviour
{
    #region Variables
    public static PlayerStatistics Instance;

    public int maxLifes = 3;
    public float maxEnergy = 100f;

    public int lifes { get; private set; }
    public float energy { get; private set; }
    public float distance { get; private set; }
    #endregion Variables

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        ResetValues();
        GameController.startGame += ResetValues;
    }

    void Update()
    {
        if (GameController.Instance.playing && !GameController.Instance.pause)
        {
            // For example, speed 5 at 0.02 s per frame adds 0.1 to distance, and a rate of -2
            // takes 0.04 energy each frame.
            this.distance += MovingObjects.Instance.speed * Time.deltaTime;
            AddEnergy(BiomeController.Instance.biomeImpact * Time.deltaTime);
        }
    }

    public void ResetValues()
    {
        this.lifes = this.maxLifes;
        this.energy = this.maxEnergy;
        this.distance = 0;
    }

    public bool HasMaxHealth()
    {
        return this.lifes >= this.maxLifes;
    }

    public void AddLife(int lifes)
    {
        this.lifes = Mathf.Clamp(this.lifes + lifes, 0, this.maxLifes);
        if (this.lifes <= 0 && GameController.Instance.playing && !GameController.Instance.godMode)
        {
            PlayerController.Instance.Dead();
            GameController.Instance.GameOver();
        }
    }

    public void AddEnergy(float energy)
    {
        this.energy = Mathf.Clamp(this.energy + energy, 0, this.maxEnergy);
        if (this.energy <= 0 && GameController.Instance.playing && !GameController.Instance.godMode)
        {
            PlayerController.Instance.DeadByEnergy();
            GameController.Instance.GameOver();
        }
    }
}
