using UnityEngine;

public class Shotgun : WeaponClass
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        attackStyle = AttackType.single;
        bulletHolePrefab = weaponManager.bulletHolePrefab;
        spread = 80;
        currentAmmo = 8;
        range = 25;
        damage = 15;
        maxClipSize = 8;
        reserveAmmo = 32;
        fireRate = .45f;
        reloadDuration = 2.5f;
        // A nonzero pellet count makes Fire cast eight separate rays while spending one round.
        pellets = 8;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.Mouse0) && attackDelay <= 0)
        {
            Fire();
        }
    }
}
