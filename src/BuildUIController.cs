using UnityEngine;

/// <summary>
/// Shows the cancel and build buttons while a building is placed, and hides the rest of the HUD.
/// </summary>
public class BuildUIController : MonoBehaviour
{
    public GameObject UIBtnCancel;
    public GameObject UIBtnBuild;
    public GameObject OtherElements;

    public void ActivateUIBtnCancel()
    {
        UIBtnCancel.SetActive(true);
    }

    public void DeactivateUIBtnCancel()
    {
        UIBtnCancel.SetActive(false);
    }

    public void ActivateUIBtnBuild()
    {
        UIBtnBuild.SetActive(true);
    }

    public void DeactivateUIBtnBuild()
    {
        UIBtnBuild.SetActive(false);
    }

    public void ActivateOtherElements()
    {
        OtherElements.SetActive(true);
    }

    public void DeactivateOtherElements()
    {
        OtherElements.SetActive(false);
    }
}
