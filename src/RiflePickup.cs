/*
 * Pickup that gives a player an AutoRifle. It adds the component to the WeaponManager's object,
 * wires slot 1 of the attack and reload clip arrays plus the empty sound, then equips it.
 */
using UnityEngine;

public class RiflePickup : WeaponPickup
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
        playerObj.autoRifle = playerObj.gameObject.AddComponent<AutoRifle>();
        playerObj.autoRifle.attackSound = playerObj.weaponAttacks[1];
        playerObj.autoRifle.reloadSound = playerObj.weaponReloads[1];
        playerObj.autoRifle.emptySound = playerObj.emptySound;
        playerObj.EquipAutoRifle();
    }
}
