/*
 * Drives a Spine-animated runner on a CharacterController. Update turns presses inside the allowed
 * screen area into a held touch and a one-shot release. FixedUpdate turns those into a trickle (a
 * downward drag while running), jumps (a release without that drag) and gravity, then moves the
 * controller. Animations are layered on Spine tracks, and SetAnimation does not restart a clip
 * that is already playing. GameController's pause and start events, jump count and playing flag
 * gate all input, and public methods show hits, death, food, shields and tutorial pauses.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Keeps the first instance as the shared Instance; a later PlayerController leaves it
    /// unchanged.
    /// </summary>
    void SetInstance()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    private Vector3 _startPosition;
    public Vector3 startPosition
    {
        get
        {
            return _startPosition;
        }
        private set
        {
            _startPosition = value;
        }
    }



    //basic
    private GameController GameController;
    private CharacterController controller;
    public static PlayerController Instance;
    /// <summary>
    /// Pointer position at press time, the origin DeltaSwipe measures against; every
    /// CheckTouchPosition call overwrites it.
    /// </summary>
    private Vector2 touchPosition;
    /// <summary>
    /// Per-physics-step displacement passed straight to controller.Move, not a per-second speed.
    /// </summary>
    private Vector2 velocity;
    /// <summary>
    /// Offset from the player to the jump dust emitter, captured in Start and reapplied on landing
    /// so the dust appears under the player.
    /// </summary>
    private Vector3 jumpDustOffset;
    private float touchTime = 0f;
    private float timeToGetUp = 0f;

    //anim
    [Header("Animations")]
    public AnimationReferenceAsset idleAnim;
    public AnimationReferenceAsset runAnim, trickleAnim, trickleToRunAnim, jumpAnim, fallAnim, hitAnim, deadAnim, deadSit, tiredAnim;

    [Space()]
    public AnimationReferenceAsset face_neutralAnim;
    public AnimationReferenceAsset  face_darknessAnim, face_hotAnim, face_happyAnim, face_hitAnim, face_coldAnim, face_tiredAnim;
    [Space()]
    public AnimationReferenceAsset sweat;
    public AnimationReferenceAsset breath;
    public AnimationReferenceAsset no_effects;
    public AnimationReferenceAsset shieldon, shieldoff;

    //Movement
    [Header("Movement")]
    public float gravityScale = 1.0f;
    public float jumpSpeed = 5f;
    public float touchTimeToJump = 0.4f;
    public float maxTrickleDuration = 1.2f;

    //bool
    [HideInInspector]
    public bool isGrounded;
    private bool wasGrounded, isRunning, isTrickle, isJumping, isTouching, isSpecialFace, isSpecialBody, buttonUp;
    private bool blockPosition, blockJump, blockTrickle, waitForTap, playing, getup;
    [HideInInspector]
    public bool idle;
    /// <summary>
    /// doJump and doTrickle are recomputed every physics step, so the animation checks see only
    /// this step's decisions.
    /// </summary>
    private bool doTrickle, doJump, buttonReleased;
    /// <summary>
    /// speedImpact sums the speed boosts added by jumps since the last landing, so landing can
    /// remove exactly that amount.
    /// </summary>
    private float trickleStartTime, trickleEndTime, fallingTime, speedImpact;
    /// <summary>
    /// Jumps left before landing; refilled from GameController.jumps in Start and on each landing.
    /// </summary>
    private int jumps;

    //Particle
    [Header("Particle")]
    public ParticleSystem healthyFoodCollected;
    public ParticleSystem unhealthyFoodCollected, jumpDust, hitStun, hitStars;

    //SFX
    [Header("SFX")]
    public AudioClip jumpClip;

    //Other
    [Header("Other")]
    public SkeletonAnimation hero;
    public GameObject menu;
    public ActiveItems activeItems;
    public GameObject shield_hitbox;
    public List<GameObject> player_hitboxes;

    //resistance
    private float minHeight, maxHeight, maxWidthPause, maxWidthItems, trickleResistanceY;

    private bool tutorialInfo;

    //time
    private float timeScale;

    void Awake()
    {
        SetInstance();
        controller = GetComponent<CharacterController>();
        // Screen thresholds are computed once here, from the screen size at that moment.
        SetResistance();
    }

    // Use this for initialization
    void Start()
    {
        GameController = GameController.Instance;
        jumps = GameController.jumps;
        GameController.checkPause += GameController_checkPause;
        GameController.startGame += GameController_startGame;

        startPosition = transform.position;
        SetIdleAnimations();
        jumpDustOffset = transform.position - jumpDust.transform.position;
    }

    private void GameController_startGame()
    {
        idle = false;
        SetAnimation(0, runAnim, true);
        EnableColliders(true, false);
    }

    private void GameController_checkPause()
    {
        // blockPosition zeroes velocity in the air and sets the skeleton's timeScale to 0 in
        // FixedUpdate.
        blockPosition = GameController.pause;
        Debug.Log("CheckPause: " + blockPosition);
    }

    // the button's down and up of each frame are read in Update; the next physics step takes the up once
    void Update()
    {
        if (tutorialInfo) return;

        // A press counts only inside the allowed area and while play is active and unpaused;
        // CheckTouchPosition also stores the press point as the swipe origin.
        if (Input.GetMouseButtonDown(0) && CheckTouchPosition() && CanPlay())
        {
            isTouching = true;
            touchTime = Time.time;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isTouching = false;
            buttonReleased = true;
        }
    }

    void FixedUpdate()
    {
        // Consumed before the tutorial early return, so a release made during a tutorial pause is
        // dropped rather than firing a jump afterwards.
        buttonUp = buttonReleased;
        buttonReleased = false;
        if (tutorialInfo) return;

        float deltaTime = Time.deltaTime;
        isGrounded = controller.isGrounded;
        doJump = false;
        doTrickle = CanTrickle();
        playing = GameController.Instance.playing;

        // While idle, the player is snapped back to the start position each step and nothing else
        // runs, unless a special animation is still playing.
        if (idle && !isSpecialBody && !isSpecialFace)
        {
            SetIdleAnimations();
            return;
        }

        if (menu.activeInHierarchy)
        {
            return;
        }

        // Starting at t = 10 with maxTrickleDuration 1.2 gives trickleEndTime 11.2, after which
        // CheckBodyAnimations may switch to the get-up clip.
        if (doTrickle)
        {
            trickleStartTime = Time.time;
            trickleEndTime = trickleStartTime + maxTrickleDuration;
            isRunning = false;
            isTrickle = true;
        }


        // CanJump decrements jumps when it succeeds, so it must be called once per step.
        doJump = CanJump();
        if (doJump)
        {
            velocity.y = jumpSpeed;
            // Each jump adds 10% of the current world speed and remembers it. At speed 10 the
            // first jump adds 1 and a second jump at speed 11 adds 1.1, so speedImpact is 2.1 and
            // landing takes back exactly 2.1.
            speedImpact += FindObjectOfType<MovingObjects>().speed * 0.1f;
            FindObjectOfType<MovingObjects>().IncreaseSpeed(FindObjectOfType<MovingObjects>().speed * 0.1f);
            jumpDust.Play();
            SFX.Instance.PlayOneShot(jumpClip);
            isJumping = true;
            isRunning = false;
        }
        else
        {
            if (!isGrounded)
            {
                // Gravity changes the per-step displacement. With gravity (0, -9.81), scale 1 and
                // a 0.02 s step, velocity.y drops by about 0.196 each step.
                Vector2 gravity = Physics.gravity * gravityScale * deltaTime;
                if (!blockPosition) velocity += gravity; else velocity = Vector2.zero;

                // The fall clip waits until 0.2 s after the last landing (fallingTime) and is
                // skipped while the jump clip is still on track 0.
                if (velocity.y < 0f && hero.AnimationState.Tracks.Items[0].animation.name != jumpAnim.name && Time.time > fallingTime && playing)
                {
                    isRunning = false;
                    SetAnimation(0, fallAnim, true);
                }
            }
            else
            {
                // Landing refills jumps, removes the accumulated jump speed boost, stops vertical
                // motion and repositions the dust emitter.
                if (isJumping && isGrounded)
                {
                    jumps = GameController.jumps;
                    isJumping = false;
                    FindObjectOfType<MovingObjects>().IncreaseSpeed(-speedImpact);
                    speedImpact = 0f;
                    velocity = Vector2.zero;
                    fallingTime = Time.time + 0.2f;
                    jumpDust.transform.position = transform.position - jumpDustOffset;
                }
            }
        }

        // Running is the default grounded state once neither a jump nor a trickle is active.
        if (!isRunning && !isJumping && !isTrickle && isGrounded)
        {
            isRunning = true;
        }

        if (playing)
        {
            CheckBodyAnimations();
            CheckFaceAnimations();
        }

        if (blockPosition)
        {
            hero.timeScale = 0f;
        }
        else
        {
            hero.timeScale = 1f;
        }

        // The get-up countdown only advances while play is active and unpaused, so a pause holds
        // the player in the trickle.
        if (getup && CanPlay())
        {
            timeToGetUp -= Time.deltaTime;
            if (timeToGetUp < 0f)
            {
                GetUp();
            }
        }

        // velocity is a Vector2, converted to a Vector3 with z = 0 for the move.
        controller.Move(velocity);
        wasGrounded = isGrounded;
    }

    /// <summary>
    /// Tracks used here are 0 body, 1 face, 2 effects and 3 shield. A track restarts only when it
    /// is empty or playing a different clip by name, so a looping clip set every step keeps playing
    /// instead of restarting.
    /// </summary>
    public void SetAnimation(int track, AnimationReferenceAsset animation, bool loop)
    {
        if (hero.AnimationState.Tracks.Count > track && hero.AnimationState.Tracks.Items[track] != null && hero.AnimationState.Tracks.Items[track].animation != null)
        {
            if (hero.AnimationState.Tracks.Items[track].animation.name != animation.name)
                hero.AnimationState.SetAnimation(track, animation, loop);
        }
        else
        {
            hero.AnimationState.SetAnimation(track, animation, loop);
        }
    }

    /// <summary>
    /// Face and effect tracks follow a fixed priority: an active special item first, then the
    /// desert, ice or cave biome. Any other biome leaves tracks 1 and 2 as they are, and a running
    /// special face blocks all changes.
    /// </summary>
    public void CheckFaceAnimations()
    {
        if (!isSpecialFace && playing)
        {
            if (activeItems.HasActiveSpecialItem()) //parasol fan
            {
                SetAnimation(1, face_neutralAnim, true);
                SetAnimation(2, no_effects, true);
            }
            else if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bDesert) //desert
            {
                SetAnimation(1, face_hotAnim, true);
                SetAnimation(2, sweat, true);
            }
            else if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bIce) //ice
            {
                SetAnimation(1, face_coldAnim, true);
                SetAnimation(2, breath, true);
            }
            else if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bCave) //cave
            {
                SetAnimation(1, face_darknessAnim, true);
                SetAnimation(2, no_effects, true);
            }
        }
    }

    /// <summary>
    /// Plays a one-shot face clip and blocks CheckFaceAnimations until the clip's duration has
    /// passed, when Invoke calls NotSpecialFace by name to clear the flag.
    /// </summary>
    public void SetSpecialFaceAnimation(AnimationReferenceAsset animation)
    {
        isSpecialFace = true;
        SetAnimation(1, animation, false);
        Invoke("NotSpecialFace", animation.Animation.duration);
    }

    void NotSpecialFace()
    {
        isSpecialFace = false;
    }

    /// <summary>
    /// A trickle ends when its time runs out and no tap is awaited, or when a new press started
    /// after the trickle began (touchTime later than trickleStartTime). getup stops the get-up clip
    /// from restarting until GetUp runs. The later track 0 checks run in order, so jump, run or
    /// fall can replace what was set above in the same step.
    /// </summary>
    public void CheckBodyAnimations()
    {
        if (!isSpecialBody && playing)
        {
            if (doTrickle)
            {
                SetAnimation(0, trickleAnim, false);
            }
            else if ((isTrickle && Time.time > trickleEndTime && !waitForTap) || (isTrickle && trickleStartTime < touchTime))
            {
                if (!getup)
                {
                    SetAnimation(0, trickleToRunAnim, false);
                    // The countdown ends 0.1 s before the clip does, so control returns just
                    // before the get-up animation finishes.
                    timeToGetUp = trickleToRunAnim.Animation.duration - 0.1f;
                    getup = true;
                    waitForTap = false;
                }
            }

            if (doJump)
            {
                SetAnimation(0, jumpAnim, false);
            }

            if (isRunning)
            {
                SetAnimation(0, runAnim, true);
            }
            if (!isGrounded && velocity.y < 0f && hero.AnimationState.Tracks.Items[0].animation.name != jumpAnim.name)
            {
                isRunning = false;
                SetAnimation(0, fallAnim, true);
            }
        }
    }

    /// <summary>
    /// Works like SetSpecialFaceAnimation but on the body track, blocking CheckBodyAnimations until
    /// the clip's duration has passed.
    /// </summary>
    public void SetSpecialBodyAnimation(AnimationReferenceAsset animation)
    {
        isSpecialBody = true;
        SetAnimation(0, animation, false);
        Invoke("NotSpecialBody", animation.Animation.duration);
    }

    void NotSpecialBody()
    {
        isSpecialBody = false;
    }

    /// <summary>
    /// Selects the skeleton skin by name and reinitializes the SkeletonAnimation so the skin is
    /// applied.
    /// </summary>
    public void SetGender(bool isBoy)
    {
        if (isBoy)
        {
            hero.initialSkinName = "synek";
            hero.Initialize(true);
        }
        else
        {
            hero.initialSkinName = "dziewczyna";
            hero.Initialize(true);
        }
    }

    #region trickle

    /// <summary>
    /// Ends the trickle; the next grounded step sets isRunning again.
    /// </summary>
    void GetUp()
    {
        isTrickle = false;
        isTouching = false;
        getup = false;
    }
    #endregion

    #region check resistance   

    /// <summary>
    /// On a 1920x1080 screen these give minHeight 162, maxHeight 918, maxWidthPause 1728,
    /// maxWidthItems 1113.6 and trickleResistanceY 43.2 pixels.
    /// </summary>
    void SetResistance()
    {
        minHeight = 0.15f * Screen.height;
        maxHeight = 0.85f * Screen.height;
        maxWidthPause = 0.9f * Screen.width;
        maxWidthItems = 0.58f * Screen.width;
        trickleResistanceY = 0.04f * Screen.height;
    }

    /// <summary>
    /// Rejects presses in two right-hand corners: below minHeight and right of maxWidthItems, or
    /// above maxHeight and right of maxWidthPause. At 1920x1080, (1500, 100) fails the first test
    /// and (1800, 1000) the second, while (1800, 500) passes.
    /// </summary>
    bool CheckTouchPosition()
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

    bool CanPlay()
    {
        if (playing && !GameController.Instance.pause)
        {
            return true;
        }
        else return false;
    }

    bool CanTrickle()
    {
        // A trickle needs the pointer dragged down more than trickleResistanceY from the press
        // point, while still held and running on the ground.
        if (DeltaSwipe().y > trickleResistanceY && isRunning && controller.isGrounded && isTouching && !blockTrickle) return true; else return false;
    }

    /// <summary>
    /// A jump needs the running or jumping state, jumps left, a release this step with less than
    /// trickleResistanceY of downward drag, an allowed position and active play. The
    /// CheckTouchPosition call also moves the swipe origin to the release point.
    /// </summary>
    bool CanJump()
    {
        if (isRunning || isJumping)
        {
            if (jumps > 0)
            {
                if (DeltaSwipe().y < trickleResistanceY && !blockJump && buttonUp)
                {
                    if (CheckTouchPosition())
                    {
                        if (CanPlay())
                        {
                            jumps--;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Positive y means the pointer moved down since the press, because screen y grows upward.
    /// </summary>
    Vector2 DeltaSwipe()
    {
        return touchPosition - new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }
    #endregion

    #region call to GameController

    public void Hit()
    {
        SetSpecialFaceAnimation(face_hitAnim);
        hitStun.Play();
        hitStars.Play();
    }

    /// <summary>
    /// Disables all hitboxes and the shield, plays the dead clip on track 1 and queues the sitting
    /// clip after it.
    /// </summary>
    public void Dead()
    {
        EnableColliders(false, false);
        SetAnimation(1, deadAnim, false);
        hero.AnimationState.AddAnimation(1, deadSit, false, 0f);
        SetAnimation(2, no_effects, true);
    }

    public void DeadByEnergy()
    {
        SetAnimation(0, tiredAnim, false);
        SetAnimation(1, face_tiredAnim, true);
        SetAnimation(2, no_effects, true);
    }

    /// <summary>
    /// Also called every physics step while idle; SetAnimation keeps the idle clips from restarting
    /// each time.
    /// </summary>
    public void SetIdleAnimations()
    {
        ResetPosition();
        blockPosition = false;
        hero.timeScale = 1f;
        SetAnimation(0, idleAnim, true);
        SetAnimation(1, face_neutralAnim, true);
        SetAnimation(2, no_effects, true);
        FindObjectOfType<Superspeed>().DeactiveSuperspeed();
    }

    public void HealthyFoodCollected()
    {
        healthyFoodCollected.Play();
    }

    public void UnhealthyFoodCollected()
    {
        unhealthyFoodCollected.Play();
    }

    public void BlockJump(bool block)
    {
        blockJump = block;
    }

    public void BlockTrickle(bool block)
    {
        blockTrickle = block;
    }

    public void WaitForTap(bool wait)
    {
        waitForTap = wait;
    }

    /// <summary>
    /// With active false, track 3 gets the empty effect clip. Otherwise on loops the shield-on clip
    /// and off plays shield-off once.
    /// </summary>
    public void SetShieldOnAnimation(bool active, bool on)
    {

        if (active)
        {
            if (on)
            {
                SetAnimation(3, shieldon, true);
            }
            else
            {
                SetAnimation(3, shieldoff, false);
            }
        }
        else
        {
            SetAnimation(3, no_effects, false);
        }
    }

    public void EnableColliders(bool player, bool shield)
    {
        shield_hitbox.SetActive(shield);
        player_hitboxes.ForEach(obj => obj.SetActive(player));
    }

    public void ResetPosition()
    {
        transform.position = startPosition;
        idle = true;
    }

    /// <summary>
    /// Position is blocked and the skeleton frozen in every case; only input handling depends on
    /// blockMovement.
    /// </summary>
    public void WaitForTutorialInfoEnd(bool blockMovement)
    {
        tutorialInfo = blockMovement;
        blockPosition = true;
        hero.timeScale = 0;
    }

    /// <summary>
    /// hero.timeScale is restored to 1 by the next FixedUpdate that reaches the blockPosition
    /// check.
    /// </summary>
    public void ContinueAfterTutorialInfo()
    {
        tutorialInfo = false;
        blockPosition = false;
    }

    #endregion
}
