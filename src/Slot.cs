/*
 * Runs one inventory slot, which has an icon in the RawImage on the same object, a stack count
 * shown in a text field, and a used flag. Using the slot checks the shown texture's name to feed
 * or water the player, then takes one from the stack. When the count reaches zero, the icon goes
 * back to the empty texture and the slot is freed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{

    public bool isUsed;
    public Texture itemEmpty;
    public Texture itemIcon;
    public int cantItem;

    public Text cantItemText;

    public Player Player;

    // Start is called before the first frame update
    void Start()
    {
        // Reads the icon already set on the RawImage, so the field matches what is shown.
        itemIcon = transform.GetComponent<RawImage>().texture;
    }

    public void SetItemIcon(Texture itemIcon)
    {
        this.itemIcon = itemIcon;
        transform.GetComponent<RawImage>().texture = itemIcon;
    }

    public Texture GetItemIcon()
    {
       return this.itemIcon;
    }

    public void AddCantItem(int cant)
    {
        cantItem += cant;
        cantItemText.text = cantItem.ToString();
    }

    public void RemoveCantItem(int cant)
    {
        if(cantItem > 0)
        {
            cantItem -= cant;
            cantItemText.text = cantItem.ToString();

            if (cantItem == 0)
            {
                SetItemIcon(itemEmpty);
                isUsed = false;
            }
        }


    }

    public void UseSlotItem()
    {
        if (cantItem > 0)
        {
            switch (transform.GetComponent<RawImage>().texture.name)
            {

                case "Meat_B":
                    Player.Eat(30);
                    RemoveCantItem(1);
                    break;

                case "Bottle_A":
                    Player.Drink(45);
                    RemoveCantItem(1);
                    break;

            }
        }



    }

   

}
