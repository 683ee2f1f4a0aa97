/*
 * Adds speedBoost to the world speed for time seconds, and the superspeed flag keeps a second
 * activation from stacking. DeactiveSuperspeed cancels the pending timer, so an old timer cannot
 * cut short a later activation.
 */
using UnityEngine;

public class Superspeed : MonoBehaviour
{
    #region Variables
    public float speedBoost = 5f;
    public float time = 5f;

    public bool superspeed { get; private set; }
    #endregion Variables

    public void ActiveSuperspeed()
    {
        if (!this.superspeed)
        {
            this.superspeed = true;
            MovingObjects.Instance.IncreaseSpeed(this.speedBoost);
            Invoke("DeactiveSuperspeed", this.time);
        }
    }

    public void DeactiveSuperspeed()
    {
        CancelInvoke("DeactiveSuperspeed");
        if (this.superspeed)
        {
            this.superspeed = false;
            MovingObjects.Instance.IncreaseSpeed(-this.speedBoost);
        }
    }
}
