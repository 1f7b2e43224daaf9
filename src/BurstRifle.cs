/*
 * Three-round burst rifle. One left-click press schedules three Fire calls, and its Start sets the
 * clip, damage and timing values after base.Start.
 */
using UnityEngine;

public class BurstRifle : WeaponClass
{
    float bulletDelay;

    public override void Start()
    {
        base.Start();
        attackStyle = AttackType.burst;
        maxClipSize = 33;
        currentAmmo = 33;
        reserveAmmo = 99;
        damage = 30;
        fireRate = .5f;
        reloadDuration = 1.5f;
        range = 100;
        bulletDelay = .1f;
    }

    public override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.Mouse0) && attackDelay <= 0)
        {
            Fire();
            // The follow-up shots land 0.1 s and 0.2 s after the first. Each is a separate Fire
            // call, so each one spends a round and resets attackDelay to fireRate.
            Invoke("Fire", bulletDelay);
            Invoke("Fire", bulletDelay + bulletDelay);
        }
    }

    void Shoot()
    {
        Fire();
    }
}
