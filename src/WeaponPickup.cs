using UnityEngine;

public abstract class WeaponPickup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Spins one degree per frame, so the speed depends on frame rate.
        transform.Rotate(transform.up, 1);
    }

    /// <summary>
    /// Any collider carrying a WeaponManager takes the weapon, and then the pickup is destroyed.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("Entered " + other.gameObject);
        WeaponManager playerObj = other.GetComponent<WeaponManager>();
        Debug.Log(playerObj);
        if (playerObj)
        {
            Pickup(playerObj);

            Destroy(this.gameObject);
        }
    }

    public virtual void Pickup(WeaponManager playerObject)
    {

    }
}
