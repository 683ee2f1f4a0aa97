/*
 * Controls a 2D runner on a Rigidbody2D that swaps between three GameObjects: standing, trickle
 * and jump. Update records a press inside the allowed screen area. On release it either ends a
 * trickle early or starts one after a downward drag. FixedUpdate turns a press held over 60 ms
 * without that drag into repeated Jump calls. A jump adds shrinking upward pushes plus a temporary
 * world speed boost, which Land removes when a collision with ground or a platform ends the jump.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class PlayerControls : MonoBehaviour
{
    private GameController GameController;
    public GameObject stand;
    public GameObject trickle;
    public GameObject jump;
    private bool isTrickle;
    private bool isJumping;
    private bool canJump;
    private bool blockJump;
    private Vector3 touchPosition;
    /// <summary>
    /// Set one day below MaxValue so the AddMilliseconds(60) check in FixedUpdate cannot overflow
    /// and stays false before the first press.
    /// </summary>
    private DateTime touchDate = DateTime.MaxValue.AddDays(-1);
    /// <summary>
    /// MinValue lets the first push of a jump happen at once.
    /// </summary>
    private DateTime addForceDate = DateTime.MinValue;
    public Vector2 startPosition;
    private bool touch;
    public Rigidbody2D rigidbody2d;
    private Vector2 jumpForce = new Vector2(0, 750);
    private float speedImpact;
    public AudioClip jumpClip;
    public AudioClip trickleClip;
    private float force;

    //resistance
    private float minHeight, maxHeight, maxWidthPause, maxWidthItems, trickleResistanceY;

    //anim
    private float animationSpeed = 0.25f;

    // Use this for initialization
    void Start()
    {
        GameController = GameController.Instance;
        GameController.checkPause += GameController_checkPause;
        startPosition = transform.localPosition;
        SetResistance();
        Run();
    }

    private void GameController_checkPause()
    {
        // When paused all movement is frozen; otherwise only vertical motion is allowed.
        if (GameController.pause)
        {
            rigidbody2d.constraints = RigidbodyConstraints2D.FreezeAll;
        }
        else
        {
            rigidbody2d.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Evaluated as (Ground and jumping) or named wall; either case sets MovingObjects back to
        // GameController.speed.
        if (other.tag == "Ground" && isJumping || other.name == "wall")
        {
            FindObjectOfType<MovingObjects>().ChangeSpeed(GameController.speed);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // A contact counts as a landing only while jumping, for both the Ground and Platform tags.
        if (other.transform.tag == "Ground" && isJumping || other.transform.tag == "Platform" && isJumping)
        {
            Land();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            if (CheckTouchPosition() && !GameController.pause && GameController.playing)
            {
                touchDate = System.DateTime.Now;
                touch = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (touch && GameController.playing)
            {
                touch = false;
                // Releasing during a trickle ends it at once and cancels the timed return to
                // running that Trickle scheduled.
                if (isTrickle)
                {
                    OnRun();
                    CancelInvoke("Run");
                }
                else if (DeltaSwipe().y >= trickleResistanceY)
                {
                    if (!isJumping) Trickle();
                }

                // Releasing mid-jump stops further upward pushes.
                if (isJumping)
                {
                    canJump = false;
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (touch)
        {
            // A press held longer than 60 ms without a downward drag past trickleResistanceY calls
            // Jump each physics step, moving the swipe origin to the current pointer every time.
            if (System.DateTime.Now > touchDate.AddMilliseconds(60))
            {
                if (DeltaSwipe().y < trickleResistanceY && GameController.playing)
                {
                    touchPosition = Input.mousePosition;
                    Jump();
                }
            }
        }
    }

    private bool CheckTouchPosition()
    {
        touchPosition = Input.mousePosition;
        //check minHeight
        if (touchPosition.y > minHeight || touchPosition.x < maxWidthItems)
        {
            //check maxHeights
            if (touchPosition.y < maxHeight || touchPosition.x < maxWidthPause)
            {
                return true;
            }
        }
        return false;
    }

    private Vector3 DeltaSwipe()
    {
        return touchPosition - Input.mousePosition;
    }

    private void SetResistance()
    {
        minHeight = 0.15f * Screen.height;
        maxHeight = 0.85f * Screen.height;
        maxWidthPause = 0.9f * Screen.width;
        maxWidthItems = 0.58f * Screen.width;

        trickleResistanceY = 0.04f * Screen.height;
    }

    #region controlls

    public void Run()
    {
        OnRun();
    }

    /// <summary>
    /// Pushes are at least 75 ms apart, and OnJump sets force to 9. The first push adds 9; since 9
    /// &gt; 8, force drops to 4 and the decrement leaves 3. Later pushes add 3, 2 and 1, and at 0
    /// canJump is cleared, for 15 in all.
    /// </summary>
    public void Jump()
    {
        if (canJump)
        {
            if (!blockJump)
            {
                if (!isJumping) OnJump();

                //add force for jump
                if (System.DateTime.Now > addForceDate.AddMilliseconds(75))
                {
                    addForceDate = System.DateTime.Now;
                    rigidbody2d.velocity += new Vector2(0, force);
                    if (force > 8f) force = 4f;
                    force--;
                    if (force <= 0f)
                    {
                        canJump = false;
                    }
                }
            }
        }
    }

    public void Trickle()
    {
        OnTrickle();
        // Returns to running after 1.2 s unless a release cancels it sooner.
        Invoke("Run", 1.2f);
        if (FindObjectOfType<SFX>())
        {
            FindObjectOfType<SFX>().PlayOneShot(trickleClip);
        }
    }
    #endregion

    private void OnRun()
    {
        stand.SetActive(true);
        trickle.SetActive(false);
        jump.SetActive(false);
        canJump = true;
        isTrickle = false;
    }

    private void OnTrickle()
    {
        stand.SetActive(false);
        trickle.SetActive(true);
        jump.SetActive(false);
        canJump = false;
        isTrickle = true;
    }

    private void OnJump()
    {
        isJumping = true;
        stand.SetActive(false);
        trickle.SetActive(false);
        jump.SetActive(true);
        // The boost is 20% of the world speed at takeoff, e.g. 2 at speed 10. Vertical velocity is
        // zeroed so every jump starts from the same push.
        speedImpact = FindObjectOfType<MovingObjects>().speed * 0.2f;
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, 0);
        FindObjectOfType<MovingObjects>().IncreaseSpeed(speedImpact);
        force = 9f;
        if (FindObjectOfType<SFX>())
        {
            FindObjectOfType<SFX>().PlayOneShot(jumpClip);
        }
    }

    /// <summary>
    /// Guarded by isJumping, so repeated contacts remove the boost only once.
    /// </summary>
    public void Land()
    {
        if (isJumping)
        {
            isJumping = false;
            canJump = true;
            FindObjectOfType<MovingObjects>().IncreaseSpeed(-speedImpact);
            Run();
        }
    }

    public void BlockJump(bool _blockJump)
    {
        blockJump = _blockJump;
    }

    public void ResetPosition()
    {
        transform.localPosition = startPosition;
        OnRun();
    }

    /// <summary>
    /// God mode lasts 1 s: low alpha at 0, normal at 0.25, low at 0.5, normal at 0.75 and god mode
    /// off at 1.0. Each DOTween fade takes 0.25 s.
    /// </summary>
    public void Hit()
    {
        GameController.godMode = true;
        LowAlpha();
        Invoke("NormalAlpha", animationSpeed);
        Invoke("LowAlpha", animationSpeed * 2);
        Invoke("NormalAlpha", animationSpeed * 3);
        Invoke("DisableGodMode", animationSpeed * 4);
    }

    private void LowAlpha()
    {
        // Sets all three images to 175 of 255 alpha, tweened over animationSpeed.
        stand.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 175), animationSpeed);
        jump.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 175), animationSpeed);
        trickle.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 175), animationSpeed);
    }
    private void NormalAlpha()
    {
        stand.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 255), animationSpeed);
        jump.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 255), animationSpeed);
        trickle.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 255), animationSpeed);
    }

    private void DisableGodMode()
    {
        GameController.godMode = false;
    }


}
