/*
 * Subscribes to GameController's checkPause event. When it fires, every SkeletonAnimation in the
 * scene is disabled while the game is paused and enabled otherwise.
 */
using UnityEngine;
using Spine.Unity;

public class PauseSpineAnimations : MonoBehaviour {
    void Start()
    {
        GameController.checkPause += GameController_checkPause;
    }

    private void GameController_checkPause()
    {
        PauseAnimations(GameController.Instance.pause);
    }

    public void PauseAnimations(bool pause)
    {
        SkeletonAnimation[] skeletonAnimatons = FindObjectsOfType<SkeletonAnimation>();
        for (int i = 0; i < skeletonAnimatons.Length; i++)
        {
            skeletonAnimatons[i].enabled = !pause;
        }
    }
}
