/*
 * Keeps a fixed row of slots taken from slotHolder's children and stacks picked-up items into them
 * by matching texture names. AddItem first adds to a slot whose icon has the item's texture name,
 * else claims the first unused slot; on success it shows an animated indicator and destroys the
 * picked object. The counting helpers read the stack size of the slot holding a given icon name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public GameObject inventory;
    public GameObject slotHolder;
    public GameObject Indicators;
    public GameObject IndicatorItem;

    Animator IndicatorAnimator;

    int cantSlots;

    public Transform[] slot;

    // Start is called before the first frame update
    void Start()
    {
        // The slot count is read once, so children added to slotHolder later are not tracked.
        cantSlots = slotHolder.transform.childCount;

        slot = new Transform[cantSlots];
        DetectInventorySlots();
    }

    public void PickUpItem(GameObject other)
    {
        // Only objects tagged exactly Item are stored; others are ignored without feedback.
        if(other.tag.Equals("Item"))
        {
            AddItem(other.gameObject);
        }
    }

    public void AddItem(GameObject item)
    {
        Texture textureItem = item.GetComponent<Item>().GetTexture();

        Transform slotWhitItem = slot
            .Where(x => x.GetComponent<Slot>().GetItemIcon().name.Equals(textureItem.name))
            .FirstOrDefault();

        if (slotWhitItem != null)
        {
            Slot _slot = slotWhitItem.GetComponent<Slot>();

            ShowIndicator(textureItem);
            _slot.AddCantItem(1);

            Destroy(item);
        }
        else
        {
            slotWhitItem = slot
                .Where(x => x.GetComponent<Slot>().isUsed == false)
                .FirstOrDefault();

            // If every slot is used, the item is neither stored nor destroyed, so it stays in the
            // scene.
            if (slotWhitItem != null)
            {
                Slot _slot = slotWhitItem.GetComponent<Slot>();

                ShowIndicator(textureItem);
                _slot.SetItemIcon(textureItem);
                _slot.isUsed = true;
                _slot.AddCantItem(1);

                Destroy(item);
            }
        }
    }

    void DetectInventorySlots()
    {
        for (int i = 0; i < cantSlots; i++)
        {
            slot[i] = slotHolder.transform.GetChild(i);
        }
    }

    void ShowIndicator(Texture textureItem)
    {
        // Each pickup adds a new indicator under Indicators and fires its Picked trigger.
        GameObject _indicator = Instantiate(IndicatorItem, Indicators.transform);
        RawImage _image = _indicator.GetComponent<RawImage>();
        _image.texture = textureItem;

        IndicatorAnimator = _image.GetComponent<Animator>();
        IndicatorAnimator.SetTrigger("Picked");
    }

    public int NumRocksAvailable()
    {
        int numRocks = 0;

        // Returns 0 when no slot shows Rock_B; otherwise returns that slot's cantItem.
        Transform slotWhitItem = slot
           .Where(x => x.GetComponent<Slot>().GetItemIcon().name.Equals("Rock_B"))
           .FirstOrDefault();

        if (slotWhitItem != null)
        {
            numRocks = slotWhitItem.GetComponent<Slot>().cantItem;
        }

        return numRocks;
    }

    public int NumLogsAvailable()
    {
        int numLogs = 0;

        Transform slotWhitItem = slot
           .Where(x => x.GetComponent<Slot>().GetItemIcon().name.Equals("Log_B"))
           .FirstOrDefault();

        if (slotWhitItem != null)
        {
            numLogs = slotWhitItem.GetComponent<Slot>().cantItem;
        }

        return numLogs;
    }
}
