/*
 * Drives one on-screen slot for a timed special item. ActiveItems calls Active to load the item's
 * time and sprite. Update counts the time down while the game is not paused and shows it as
 * minutes and seconds. At zero or below, Deactive tells ActiveItems to drop the item and then
 * hides the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ActiveItem : MonoBehaviour
{
    #region Variables

    public TextMeshProUGUI timeText;
    public Image itemImage;
    private ClockFormatter clockFormatter = new ClockFormatter();
    public SpecialItem item { get; private set; }
    private ActiveItems activeItems;

    public float time { get; private set; }
    public bool active { get; private set; }
    #endregion Variables

    void Start()
    {
        // Looked up once here; Deactive skips the notification if no ActiveItems was found.
        this.activeItems = FindObjectOfType<ActiveItems>();
    }

    public void Active(SpecialItem item)
    {
        this.item = item;
        this.time = item.time;
        this.itemImage.sprite = item.sprite;
        this.itemImage.SetNativeSize();
        this.active = true;
        this.gameObject.SetActive(true);
    }

    public void Deactive()
    {
        this.active = false;
        if (this.activeItems)
        {
            this.activeItems.DeactiveSpecialItem(this.item);
        }
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (active)
        {
            // Time only decreases while unpaused, but the label is still refreshed every frame.
            if (!GameController.Instance.pause) {
                this.time -= Time.deltaTime;
            }
            this.timeText.text = clockFormatter.MinSec(this.time);
            if (this.time<=0)
            {
                Deactive();
            }
        }
        else
        {
            // A slot that is no longer active hides itself on its next frame.
            this.gameObject.SetActive(false);
        }
        
    }
}
