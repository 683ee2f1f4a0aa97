/*
 * Shows or hides the snow particle children according to the snow option, polling it each frame
 * and toggling them only when it changes.
 */
using UnityEngine;

public class SnowController : MonoBehaviour
{
    private ParticleSystem[] particles;
    private bool active;
    // Use this for initialization
    void Start()
    {
        // Collected once in Start, so only particle systems that exist and are active then are
        // toggled.
        particles = GetComponentsInChildren<ParticleSystem>();
        active = DataManager.Instance.OptionsData.IsSnowActive();
        SetSnow();
    }
	
    // Update is called once per frame
    void Update()
    {
        if (DataManager.Instance.OptionsData.IsSnowActive() != active)
        {
            active = DataManager.Instance.OptionsData.IsSnowActive();
            SetSnow();
        }
    }

    private void SetSnow()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].gameObject.SetActive(active);
        }
    }
}
