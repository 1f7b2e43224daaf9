/*
 * Single-shot sniper rifle with the longest range and cooldown set here, firing once per
 * left-click press.
 */
using UnityEngine;

public class Sniper : WeaponClass
{
    public override void Start()
    {
        base.Start();
        attackStyle = AttackType.single;
        maxClipSize = 6;
        currentAmmo = 6;
        reserveAmmo = 36;
        damage = 75;
        fireRate = 2f;
        reloadDuration = 2f;
        range = 1000;
    }

    public override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.Mouse0) && attackDelay <= 0)
        {
            Fire();
        }
    }
}
