/*
 * Handles the pickup of a collectible. When the player's hitbox touches it, a special item takes
 * priority over a normal one. The item is added to ItemsToChoose and its take sound is played when
 * those components exist, and then the object is destroyed. The SetItem overloads instead replace
 * this placeholder with the item's prefab, at the same local position and under the same parent.
 */
using UnityEngine;

public class ItemToCollect : MonoBehaviour
{
    public Item item;
    public SpecialItem specialItem;
    GameObject itemObject;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "PlayerHitBox")
        {
            if (specialItem)
            {
                if (FindObjectOfType<ItemsToChoose>())
                {
                    FindObjectOfType<ItemsToChoose>().AddItem(specialItem);
                }
                if (FindObjectOfType<SFX>())
                {
                    FindObjectOfType<SFX>().PlayOneShot(specialItem.takeSound);
                }
                // Cleared because Destroy is deferred to the end of the frame, so another trigger
                // before then finds nothing to add.
                specialItem = null;
                item = null;
            }
            else if (item)
            {
                if (FindObjectOfType<ItemsToChoose>())
                {
                    FindObjectOfType<ItemsToChoose>().AddItem(item);
                }
                if (item.energyImpact < 0)
                {
                    // Items that lower energy also vibrate the device.
                    Vibrations.TriggerVibrate();
                }
                if (FindObjectOfType<SFX>())
                {
                    FindObjectOfType<SFX>().PlayOneShot(item.takeSound);
                }
                item = null;
            }
            
            Destroy(gameObject);
        }
    }

    public void SetItem(Item item)
    {
        itemObject = Instantiate(item.prefab, transform.localPosition, Quaternion.identity, gameObject.transform.parent.transform);
        itemObject.transform.localPosition = transform.localPosition;
        Destroy(gameObject);
    }

    public void SetItem(SpecialItem specialItem)
    {
        itemObject = Instantiate(specialItem.prefab, transform.localPosition, Quaternion.identity, gameObject.transform.parent.transform);
        itemObject.transform.localPosition = transform.localPosition;
        Destroy(gameObject);
    }
}
