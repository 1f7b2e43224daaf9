/*
 * Semi-automatic rifle. It fires one shot per left-click press once the cooldown from the previous
 * shot has expired.
 */
using UnityEngine;

public class SemiRifle : WeaponClass
{
    public override void Start()
    {
        base.Start();
        attackStyle = AttackType.single;
        maxClipSize = 20;
        currentAmmo = 20;
        reserveAmmo = 100;
        damage = 30;
        fireRate = .3f;
        reloadDuration = 1.5f;
        range = 100;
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
