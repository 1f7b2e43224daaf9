/*
 * Pickup that gives a player a Shotgun. It adds the component to the WeaponManager's object, wires
 * slot 6 of the attack and reload clip arrays plus the empty sound, then equips it.
 */
using UnityEngine;

public class ShotgunPickup : WeaponPickup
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
        playerObj.shotgun = playerObj.gameObject.AddComponent<Shotgun>();
        playerObj.shotgun.attackSound = playerObj.weaponAttacks[6];
        playerObj.shotgun.reloadSound = playerObj.weaponReloads[6];
        playerObj.shotgun.emptySound = playerObj.emptySound;
        playerObj.EquipShotgun();
    }
}
