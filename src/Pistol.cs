/*
 * Semi-automatic pistol. Update fires once per left-click press, not while the button is held, and
 * only after the previous shot's cooldown has expired.
 */
using UnityEngine;

public class Pistol : WeaponClass
{
    public override void Start()
    {
        base.Start();
        attackStyle = AttackType.single;
        maxClipSize = 12;
        currentAmmo = 12;
        reserveAmmo = 48;
        damage = 15;
        fireRate = .25f;
        reloadDuration = 1.5f;
        range = 50;
        bulletHolePrefab = weaponManager.bulletHolePrefab;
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
