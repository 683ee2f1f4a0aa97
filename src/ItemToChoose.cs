/*
 * Manages one inventory button for a collected special item. AddItem stacks another copy of the
 * same item, or replaces the slot with a new item at count 1. Pressing the button spends one copy:
 * it adds the item's energy, activates it through ActiveItems and plays its sound. Update keeps
 * the button interactable only while copies remain and shows a tutorial hand during tutorials. It
 * also pulses the icon through DoScale while the item belongs to the current biome and no biome
 * item is active. The coroutine flag, shared by Update and DoScale, keeps at most one pulse loop
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class ItemToChoose : MonoBehaviour
{
    #region Variables

    private PlayerStatistics PlayerStatistics;
    public SpecialItem item { get; private set; }
    public Image icon;
    public GameObject tutHand;
    private Button button;
    public int count { get; private set; }
    public TextMeshProUGUI countText;
    bool coroutine = false;

    #endregion Variables

    void Start()
    {   
        this.PlayerStatistics = FindObjectOfType<PlayerStatistics>();
        button = GetComponent<Button>();
        button.onClick.AddListener(UseItem);
        SetTextAndImage();
    }

    void Update()
    {
        // The hand appears only when a tutorial is running, this item suits the current biome, and
        // at least one copy is left.
        if (TutorialController.IsTutorialActive() && FindObjectOfType<BiomeController>().currentBiome.specialItems.Contains(item) && count > 0) {
            tutHand.SetActive(true);
        }else {
             tutHand.SetActive(false);
        }
        if (count < 1)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }

        // Stops the pulse by clearing the flag once an item for the biome is active or the biome
        // no longer lists this item. DoScale sees the cleared flag at its next check and exits.
        if  ( ( ActiveItems.Instance.HasActiveSpecialItem() || !BiomeController.Instance.currentBiome.specialItems.Contains(item)) && coroutine) {
            coroutine = false;
            icon.transform.DOScale(1, 0.1f);
        }else if  (!coroutine && !ActiveItems.Instance.HasActiveSpecialItem() && BiomeController.Instance.currentBiome.specialItems.Contains(item) ) {
             // Starts a pulse only if none is running, for example when entering a biome that
             // lists this item while nothing for it is active.
             StartCoroutine(DoScale());
        }
    }

    void UseItem()
    {
        // Pressing with no copies left only refreshes the display.
        if (count > 0)
        {
            this.PlayerStatistics.AddEnergy(this.item.energyImpact);
            FindObjectOfType<ActiveItems>().ActiveSpecialItem(this.item);

            if (FindObjectOfType<SFX>())
            {
                FindObjectOfType<SFX>().PlayOneShot(item.useSound);
            }

            count--;

        }
        SetTextAndImage();
    }

    public void AddItem(SpecialItem item)
    {
        // The same item stacks; a different item overwrites the slot and loses the previous count.
        if (this.item == item)
        {
            this.count++;
        }
        else
        {
            this.item = item;
            this.count = 1;
        }
        SetTextAndImage();
    }

    private void SetTextAndImage()
    {
        // At count 0 the item reference is kept but hidden, so ItemsToChoose can still match this
        // slot by item.
        if (count > 0)
        {
            this.countText.text = this.count.ToString();
            this.icon.gameObject.SetActive(true);
            this.button.interactable = true;
            this.icon.sprite = item.sprite;
            this.icon.SetNativeSize();
        }
        else
        {
            this.icon.gameObject.SetActive(false);
            this.button.interactable = false;
            this.countText.text =  string.Empty;
        }
    }

    public void DeleteItem()
    {
        this.count = 0;
        SetTextAndImage();
    }

    IEnumerator DoScale()
    {
        // The flag is set from the same condition Update tests, so the loop runs only when a pulse
        // is needed.
        coroutine = !ActiveItems.Instance.HasActiveSpecialItem() && BiomeController.Instance.currentBiome.specialItems.Contains(item);
       
        while (coroutine)
        {
            // The flag is rechecked between the grow and shrink halves, so a stop takes effect
            // within half a second.
            if (coroutine) {
                icon.transform.DOScale(1.1f, 0.4f);
                yield return new WaitForSeconds(0.5f);
            }
            if (coroutine) {
                icon.transform.DOScale(0.9f, 0.4f);
                yield return new WaitForSeconds(0.5f);
            }
        }

        // Returns the icon to normal scale and releases the flag, so Update can start a new pulse
        // later.
        icon.transform.DOScale(1, 0.1f);
        coroutine = false;
    }
}
