/*
 * Pickup that gives a player a Pistol. It adds the component to the WeaponManager's object,
 * assigns slot 0 of the manager's attack and reload clip arrays plus the empty sound, then equips
 * it.
 */
using UnityEngine;

public class PistolPickup : WeaponPickup
{
    private void Start()
    {
        
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void Pickup(WeaponManager playerObj)
    {
        playerObj.pistol = playerObj.gameObject.AddComponent<Pistol>();
        playerObj.pistol.attackSound = playerObj.weaponAttacks[0];
        playerObj.pistol.reloadSound = playerObj.weaponReloads[0];
        playerObj.pistol.emptySound = playerObj.emptySound;
        playerObj.EquipPistol();
    }
}
