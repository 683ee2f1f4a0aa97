/*
 * Makes this object mirror the movement of another object on the chosen axes, optionally reversed.
 * Start samples the target and launches a coroutine that runs every 0.2 seconds. Each run measures
 * how far the target moved since the last sample, adds that to this object's position (negated
 * when invert is set), and tweens there with DOTween. The tween lasts the same 0.2 seconds, so the
 * motion stays continuous.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FollowObjectPosition : MonoBehaviour
{
    public GameObject objectToFollow;
    public bool xAxis;
    public bool yAxis;
    public bool invert;

    Vector3 position;
    Vector3 offset;
    Vector3 lastPosition;
    Vector3 change;
    bool follow;

    void Start()
    {
        offset = objectToFollow.transform.position - transform.position;
        lastPosition = objectToFollow.transform.position;
        follow = true;
        StartCoroutine(FollowPosition());
    }

    void Update()
    {
    }

    /// <summary>
    /// Example: the target's x goes from 10 to 12 with invert on, so change.x is -2 and a current x
    /// of 5 gives a target of 3. lastPosition is updated last, so the next delta starts from this
    /// sample.
    /// </summary>
    void SetPosition()
    {
        position = transform.position;

        if (xAxis)
        {
            change.x = objectToFollow.transform.position.x - lastPosition.x;
            if (invert)
            {
                change.x = -change.x;
            }
            position.x = transform.position.x + change.x;
        }

        if (yAxis)
        {
            change.y = objectToFollow.transform.position.y - lastPosition.y;
            if (invert)
            {
                change.y = -change.y;
            }
            position.y = transform.position.y + change.y;
        }

        lastPosition = objectToFollow.transform.position;
    }

    IEnumerator FollowPosition()
    {
        float delay = 0.2f;
        WaitForSeconds wait = new WaitForSeconds(delay);

        while (follow)
        {
            SetPosition();

            if (xAxis)
            {
                transform.DOMoveX(position.x, delay);
            }
            if (yAxis)
            {
                transform.DOMoveY(position.y, delay);
            }

            yield return wait;
        }
    }
}
