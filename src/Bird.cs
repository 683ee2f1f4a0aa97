/*
 * Starts a bird's looping animation by firing the Animator trigger that matches the chosen
 * BirdAnimation. Idle birds can also be placed at a random local height. Update freezes the
 * Animator while the game is paused and resumes it afterwards.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{
	[Header("Animations")]
	public BirdAnimation birdAnimation;
	Animator animator;

	[Header("Idle positions")]
	public bool randomHeight;
	public int jumpMin;
	public int jumpMax;
	public int trickleMin;
	public int trickleMax;

	Vector2 position;
	float distance;
	Rigidbody2D rigidbody2d;

	void Start()
	{
		animator = GetComponent<Animator>();

		if(birdAnimation == BirdAnimation.idle)
		{
			animator.SetTrigger("idle");

			if(randomHeight)
			{
				SetRandomHeight();
			}
		}
		else if(birdAnimation == BirdAnimation.round)
		{
			animator.SetTrigger("round_big");
		}
		else if(birdAnimation == BirdAnimation.up_down)
		{
			animator.SetTrigger("up_down");
		}
		else if(birdAnimation == BirdAnimation.up_down_top)
		{
			animator.SetTrigger("up_down_top");
		}
		else if(birdAnimation == BirdAnimation.triangle)
		{
			animator.SetTrigger("triangle");
		}

		rigidbody2d = GetComponent<Rigidbody2D>();
	}

	void SetRandomHeight()
	{
		int rand = Random.Range(0,100);  // 50%

		// Jump and trickle ranges have equal odds. Random.Range with int bounds excludes the
		// maximum, so jumpMin 2 and jumpMax 5 gives heights 2 to 4.
		if(rand < 50)
		{
			position = new Vector2(0, Random.Range(jumpMin, jumpMax));
		}
		else
		{
			position = new Vector2(0, Random.Range(trickleMin, trickleMax));
		}
		
		// Local x is set to 0, so the bird sits horizontally on its parent and only its height
		// varies.
		transform.localPosition = position;
	}

	private void Update()
	{

        #region Pause
        if (GameController.Instance.pause)
        {
            animator.enabled = false;
        }
        else
        {
            animator.enabled = true;
        }
        #endregion
    }
}
