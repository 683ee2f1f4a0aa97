/*
 * Tracks a streak of collected good items and animates an energy symbol's fill toward it. AddCombo
 * counts only once the ice tutorial is complete. It adds add/10 to the target fill, clamped
 * between 0 and combo_max/10, and adds add to the point count. BreakCombo zeroes both values. Each
 * change starts FillAmount, which moves the fill in 20 steps 0.02 seconds apart; when the points
 * equal combo_max it also triggers superspeed and schedules BreakCombo six seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Combo : MonoBehaviour
{
    #region Variables
    public Image energy_symbol;
    public GameObject animation;

    [Range(1, 10)]
    public int combo_max = 5;
    private float combo_fill = 0;
    private float combo_target = 0;
    private int combo_points = 0;
    #endregion Variables

    void Start()
    {
        GameController.startGame += GameController_startGame;
    }

    void GameController_startGame()
    {
        combo_target = 0;
        combo_fill = 0;
        this.energy_symbol.fillAmount = 0;
        this.animation.SetActive(false);
    }

    public void AddCombo(int add)
    {
        if (TutorialController.IsComplete("Tutorial_ice"))
        {
            combo_target += add / 10f;
            combo_points += add;

            if (combo_target < 0)
            {
                combo_target = 0;
            }
            if (combo_target > combo_max / 10f)
            {
                combo_target = combo_max / 10f;
            }
            // The animation shows when the streak is one point short of combo_max, for example at
            // 4 of 5.
            if (combo_points + 1 == combo_max)
            {
                this.animation.SetActive(true);
            }else {
                this.animation.SetActive(false);
            }
            StartCoroutine(FillAmount());
        }
    }

    public void BreakCombo()
    {
        combo_points = 0 ;
        this.combo_target = 0;
        this.animation.SetActive(false);
        // Unity refuses to start a coroutine on an inactive object, so the fill is only animated
        // when this object is active.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(FillAmount());
        }
    }

    IEnumerator FillAmount()
    {
        WaitForSeconds delay = new WaitForSeconds(0.02f);
        // Example: target 0.3 and fill 0.1 give steps of 0.01. The symbol's fillAmount is the fill
        // divided by combo_max/10, so a fill of 0.3 with combo_max 5 shows 60%.
        float change = (combo_target - combo_fill) / 20;

        if (combo_points == combo_max)
        {
            FindObjectOfType<Superspeed>().ActiveSuperspeed();
            Invoke("BreakCombo", 6);
        }

        for (int i = 0; i < 20; i++)
        {
            combo_fill += change;
            // Each step sets the target to the current fill.
            combo_target = combo_fill;
            this.energy_symbol.fillAmount = combo_fill / (combo_max / 10f);
            yield return delay;
        }
    }
}
