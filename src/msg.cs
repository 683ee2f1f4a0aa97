/*
 * Sets the text, white by default, and deactivates this object time seconds later; a new message
 * restarts that countdown. Nothing here reactivates the object.
 */
using UnityEngine;
using TMPro;

public class msg : MonoBehaviour
{
    #region Variables
    public TextMeshProUGUI text;
    public float time = 2f;
    #endregion Variables

    public void MSG(string message)
    {
        MSG(message, new Color32(255, 255, 255, 255));
    }

    public void MSG(string message, Color32 color)
    {
        this.text.text = message;
        this.text.color = color;
        CancelInvoke("Hide");
        Invoke("Hide", this.time);
    }

    void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
