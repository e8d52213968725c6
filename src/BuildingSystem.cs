using UnityEngine;

/// <summary>
/// Builds what the ring menu selects: the preview stays in front of the player until E or "R"
/// places the building there, paid with logs and rocks from the inventory.
/// </summary>
public class BuildingSystem : MonoBehaviour
{
    /// <summary>
    /// Indexed by ring menu selection; each building costs its LogsCost and RocksCost.
    /// </summary>
    public GameObject[] Buildings;
    public int[] LogsCost;
    public int[] RocksCost;
    public float PlaceDistance = 4f;

    public bool IsBuilding;
    public GameObject curPrev;
    public BuildUIController BuildUIController;

    private Inventory Inventory;
    private int currentObject;

    void Start()
    {
        Inventory = GetComponent<Inventory>();
    }

    void Update()
    {
        if (!IsBuilding || curPrev == null)
        {
            return;
        }

        MovePreview();
        if (Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("R"))
        {
            PlaceBuilding();
        }
    }

    public void AssignCurrentObject(int selection)
    {
        currentObject = selection;
    }

    public bool CanCreate()
    {
        return Inventory.NumLogsAvailable() >= LogsCost[currentObject]
            && Inventory.NumRocksAvailable() >= RocksCost[currentObject];
    }

    public void ChangeCurrentBuilding()
    {
        if (curPrev != null)
        {
            Destroy(curPrev);
        }
        curPrev = Instantiate(Buildings[currentObject]);
        MovePreview();
    }

    private void MovePreview()
    {
        curPrev.transform.position = transform.position + transform.forward * PlaceDistance;
        curPrev.transform.rotation = transform.rotation;
    }

    private void PlaceBuilding()
    {
        Instantiate(Buildings[currentObject], curPrev.transform.position, curPrev.transform.rotation);
        Destroy(curPrev);
        SpendItems("Log_B", LogsCost[currentObject]);
        SpendItems("Rock_B", RocksCost[currentObject]);

        IsBuilding = false;
        BuildUIController.DeactivateUIBtnCancel();
        BuildUIController.DeactivateUIBtnBuild();
        BuildUIController.ActivateOtherElements();
    }

    private void SpendItems(string icon, int cost)
    {
        foreach (var slot in Inventory.slot)
        {
            Slot _slot = slot.GetComponent<Slot>();
            if (cost > 0 && _slot.GetItemIcon().name.Equals(icon))
            {
                _slot.RemoveCantItem(cost);
                return;
            }
        }
    }
}
