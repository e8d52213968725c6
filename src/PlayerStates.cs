/*
 * Owns the coloured warning panel that Player flashes. A caller sets one of three colours,
 * activates the panel and starts DeactivateStateUI, which hides it after StateTimeActive seconds.
 * Start replaces the serialized Image with the one on StatesUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerStates : MonoBehaviour
{
    public GameObject StatesUI;

    [SerializeField]
    private Image StatesUIColor;

    public float StateTimeActive = 6f;

    // Start is called before the first frame update
    void Start()
    {
        StatesUIColor = StatesUI.GetComponent<Image>();
    }

    public void SetStateColorCold()
    {
        this.StatesUIColor.color = new Color32(255, 255, 255, 255);
    }

    public void SetStateColorHungryThirsty()
    {
        this.StatesUIColor.color = new Color32(176, 126, 51, 255);
    }

    public void SetStateColorHurted()
    {
        this.StatesUIColor.color = new Color32(98, 25, 25, 255);
    }

    public void ActivateStateUI()
    {
        this.StatesUI.SetActive(true);
    }

    /// <summary>
    /// The caller must start this coroutine; Player runs it on its own component.
    /// </summary>
    public IEnumerator DeactivateStateUI()
    {
        yield return new WaitForSeconds(StateTimeActive);
        this.StatesUI.SetActive(false);

    }
}
