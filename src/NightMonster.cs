using UnityEngine;

public class NightMonster : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class reads Health or sets IsDead.
    /// </summary>
    public int Health = 100;
    public bool IsDead;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
