/*
 * Shows a countdown from time down to 0 in a text element, one number every delay seconds. When it
 * finishes, it calls the callback passed to StartCounting and hides the text. Each number starts
 * at full scale. After fullSizeTime of the delay has passed, DOTween shrinks it to zero over the
 * rest of the delay.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Counter : MonoBehaviour
{
    public TextMeshProUGUI text;

    [Range(0, 10)]
    public int time = 3;
    private int _time;

    public float delay = 0;

    [Range(0, 1)]
    public float fullSizeTime;

    private UnityAction call;


    public void StartCounting(UnityAction call)
    {
        this.call = call;
        StartCoroutine(Counting());
    }

    IEnumerator Counting()
    {
        this.text.gameObject.SetActive(true);
        _time = this.time;
        SetText();
        // SetText decrements after showing. With time 3, it shows 3, 2, 1, 0 with three waits in
        // between, and the callback runs right after 0 appears.
        while (this._time >= 0)
        {
            yield return new WaitForSeconds(this.delay);
            // Stops any running shrink before the next number resets the scale.
            this.text.transform.DOKill(false);
            SetText();
        }
        this.call();
        this.text.gameObject.SetActive(false);
    }

    private void ScaleDown()
    {
        this.text.transform.DOScale(new Vector3(0, 0, 0), this.delay * (1.0f - fullSizeTime));
    }

    private void SetText()
    {
        this.text.transform.localScale = new Vector3(1, 1, 1);
        Invoke("ScaleDown", delay * fullSizeTime);
        this.text.text = this._time.ToString();
        this._time--;
    }

}
