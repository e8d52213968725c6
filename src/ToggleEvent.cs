using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleEvent : MonoBehaviour
{

    public UnityEvent toggleOn; //logic for toggling on
    public UnityEvent toggleOff; // logic for toggling off

    //Toggle Switch that we are going to use for logic
    private Toggle toggle;

    

    void Awake()
    {
        //Toggle switch in our game object
        toggle = GetComponent<Toggle>();



        // A Toggle must be on this same object; otherwise toggle is null here and this line
        // throws.
        toggle.onValueChanged.AddListener((value) => {
            SwapToggle(toggle.isOn);  // pass in value and swyap togggle is calld

        });
    }
    /// <summary>
    /// Fires exactly one event per call and never changes the Toggle's state.
    /// </summary>
    public void SwapToggle(bool value)
    {
        if (value == false)
        {
            toggleOff.Invoke();
        }
        else if(value)
        {
            toggleOn.Invoke();
        }

    }
    
}
