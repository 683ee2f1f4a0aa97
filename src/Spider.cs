/*
 * Animates a Spine spider on a short or long web. It starts by climbing and idling at the top;
 * once the player comes within 13 units on x, it descends once and stays idling at the bottom.
 * GoDown(), DoIdle and GoUp form a timed loop through Invoke by name: descend, idle 1.5 to 2.5 s,
 * climb, then wait one second past the climb. GoDown(true) cancels that loop before the final
 * descent.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Spider : MonoBehaviour
{
    [Header("Animations")]
    public AnimationReferenceAsset go_down_long;
    public AnimationReferenceAsset go_down_short;
    public AnimationReferenceAsset go_up_long;
    public AnimationReferenceAsset go_up_short;
    public AnimationReferenceAsset idle_down_long;
    public AnimationReferenceAsset idle_down_short;
    public AnimationReferenceAsset idle_up_long;
    public AnimationReferenceAsset idle_up_short;

    [Space()]
    public SkeletonAnimation spider;

    [Space()]
    public bool longWeb;
    /// <summary>
    /// Applied to the whole AnimationState, so 0.5 plays every clip at half speed.
    /// </summary>
    public float animationTimeScale = 0.5f;
    private float distanceToPlayer;
    private bool done;


    // Use this for initialization
    void Start()
    {
        distanceToPlayer = transform.position.x - FindObjectOfType<PlayerController>().transform.position.x;
        spider.AnimationState.TimeScale = animationTimeScale;
        if (longWeb)
        {
            spider.AnimationState.SetAnimation(0, go_up_long, false);
            spider.AnimationState.AddAnimation(0, idle_up_long, true, 0.1f);
        }
        else
        {
            spider.AnimationState.SetAnimation(0, go_up_short, false);
            spider.AnimationState.AddAnimation(0, idle_up_short, true, 0.1f);
        }

        // With false no branch runs, so the climb and top idle queued above keep playing.
        GoDown(false);
    }

    // Update is called once per frame
    void Update()
    {
        float distance = transform.position.x - FindObjectOfType<PlayerController>().transform.position.x;

        // Triggers when the spider is less than 13 units ahead or already behind the player, e.g.
        // spider at x 30 and player at 18 gives 12. done makes this happen only once.
        if (distance < 13f && !done)
        {
            done = true;
            GoDown(true);
        }
    }

    void GoDown(bool delete)
    {
        if (delete)
        {
            CancelInvoke("DoIdle");
            CancelInvoke("GoDown");
            CancelInvoke("GoUp");
            if (longWeb)
            {
                spider.AnimationState.SetAnimation(0, go_down_long, false);
            }
            else
            {
                spider.AnimationState.SetAnimation(0, go_down_short, false);
            }

            // Read right after SetAnimation, so this is the length of the descent clip just set.
            Invoke("DoIdleForever", spider.AnimationState.Tracks.Items[0].animation.Duration);
        }
    }

    void GoDown()
    {
        if (longWeb)
        {
            spider.AnimationState.SetAnimation(0, go_down_long, true);
        }
        else
        {
            spider.AnimationState.SetAnimation(0, go_down_short, false);
        }

        Invoke("DoIdle", spider.AnimationState.Tracks.Items[0].animation.Duration);
    }

    void DoIdle()
    {
        if (longWeb)
        {
            spider.AnimationState.SetAnimation(0, idle_down_long, true);
        }
        else
        {
            spider.AnimationState.SetAnimation(0, idle_down_short, true);
        }

        // The idle at the bottom lasts a random 1.5 to 2.5 s before the climb.
        Invoke("GoUp", Random.Range(1.5f, 2.5f));
    }

    void DoIdleForever()
    {
        if (longWeb)
        {
            spider.AnimationState.SetAnimation(0, idle_down_long, true);
        }
        else
        {
            spider.AnimationState.SetAnimation(0, idle_down_short, true);
        }
    }

    void GoUp()
    {
        if (longWeb)
        {
            spider.AnimationState.SetAnimation(0, go_up_long, false);
        }
        else
        {
            spider.AnimationState.SetAnimation(0, go_up_short, false);
        }

        // The next descent waits one second beyond the climb clip's length.
        Invoke("GoDown", spider.AnimationState.Tracks.Items[0].animation.Duration + 1.0f);
    }
}
