/*
 * Holds a SkeletonAnimation reference set in the Inspector; Start does nothing.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class SpineAnimationController : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;

    // Use this for initialization
    void Start()
    {
     
    }
}
