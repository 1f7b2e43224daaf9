/*
 * Automatic rifle. Start replaces the base stats after base.Start has fetched the components.
 * Update then calls Fire on every frame the left mouse button is held, as soon as the shared
 * attackDelay cooldown reaches zero.
 */
using UnityEngine;

public class AutoRifle : WeaponClass
{
    public override void Start()
    {
        base.Start();
        attackStyle = AttackType.auto;
        maxClipSize = 30;
        currentAmmo = 30;
        reserveAmmo = 90;
        damage = 20;
        fireRate = .15f;
        reloadDuration = 1.5f;
        range = 50;
        bulletHolePrefab = weaponManager.bulletHolePrefab;
        spread = 80;
    }

    public override void Update()
    {
        base.Update();

        if (Input.GetKey(KeyCode.Mouse0) && attackDelay <= 0)
        {
            Fire();
        }
    }
}
