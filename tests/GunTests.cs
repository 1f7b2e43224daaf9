using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests : SceneTest
{
    readonly WeaponManager weapons;
    readonly TestHealth target;

    public GunTests()
    {
        Scene.Build();
        Frames(2);
        weapons = Local<WeaponManager>();
        target = Remote<TestHealth>();
    }

    T Pick<T>(float x) where T : WeaponClass
    {
        weapons.transform.position = new Vector3(x, 0, 0);
        Frames(2);
        return weapons.GetComponent<T>();
    }

    static Transform[] BulletHoles() => Object.FindObjectsOfType<Transform>().Where(t => t.name == "BulletHole").ToArray();

    [Fact]
    public void PistolShotHitsTheTargetOncePerFireRate()
    {
        Animator anim = weapons.GetComponent<Animator>();
        weapons.transform.rotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(11, weapons.pistol.currentAmmo);
        Assert.Equal(100 - 15 * 2, target.health);
        Transform hole = Assert.Single(BulletHoles());
        Near(new Vector3(0, 1.6f, 9.749f), hole.position);
        Near(new Vector3(0, 0, -1), hole.forward);
        Assert.Equal(Object.FindObjectOfType<Camera>().transform.rotation, weapons.transform.rotation);
        Assert.True(anim.GetBool("isShooting"));
        Frames(1);
        Assert.False(anim.GetBool("isShooting"));
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(11, weapons.pistol.currentAmmo);
    }

    [Fact]
    public void OnlyTheLocalPlayersWeaponsTakeInput()
    {
        AutoRifle rifle = target.gameObject.AddComponent<AutoRifle>();
        OneHandedSword sword = target.gameObject.AddComponent<OneHandedSword>();
        Frames(1, KeyCode.Mouse0);
        Frames(1, KeyCode.R);
        Assert.Equal((30, false, false), (rifle.currentAmmo, rifle.isReloading, sword.comboActive));
    }

    [Fact]
    public void AutoRifleFiresWhileHeld()
    {
        AutoRifle rifle = Pick<AutoRifle>(3);
        Frames(5, KeyCode.Mouse0);
        Assert.Equal(27, rifle.currentAmmo);
    }

    [Fact]
    public void BurstRifleSpendsThreeRoundsAClick()
    {
        BurstRifle burst = weapons.gameObject.AddComponent<BurstRifle>();
        burst.bulletHolePrefab = weapons.bulletHolePrefab;
        Frames(1, KeyCode.Mouse0);
        Frames(2);
        Assert.Equal(30, burst.currentAmmo);
    }

    [Fact]
    public void ShotgunCastsEightPellets()
    {
        Shotgun shotgun = Pick<Shotgun>(-3);
        target.transform.position = new Vector3(0, 0, 2.5f);
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(7, shotgun.currentAmmo);
        Assert.Equal(8, BulletHoles().Length);
        Assert.Equal(100 - 8 * 15 * 2, target.health);
    }

    [Fact]
    public void EmptyClipClicksAndTheDeadDoNotReload()
    {
        Pistol pistol = weapons.pistol;
        pistol.currentAmmo = 0;
        Frames(1, KeyCode.Mouse0);
        Assert.Same(weapons.emptySound, weapons.GetComponent<AudioSource>().played.Last());
        Assert.Equal(100, target.health);
        Assert.Empty(BulletHoles());
        weapons.GetComponent<TestHealth>().TakeDamage(100, 0);
        Frames(1, KeyCode.R);
        Assert.Equal(0, pistol.currentAmmo);
        Assert.False(pistol.isReloading);
    }

    [Fact]
    public void ReloadFillsTheClipFromTheReserve()
    {
        Pistol pistol = weapons.pistol;
        Animator anim = weapons.GetComponent<Animator>();
        Frames(1, KeyCode.Mouse0);
        Frames(3);
        Frames(1, KeyCode.R);
        Assert.Equal((12, 47), (pistol.currentAmmo, pistol.reserveAmmo));
        Assert.Same(weapons.weaponReloads[0], weapons.GetComponent<AudioSource>().played.Last());
        Assert.True(anim.GetBool("isReloading"));
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(12, pistol.currentAmmo);
        Frames(13);
        Assert.True(pistol.isReloading);
        Frames(1);
        Assert.False(anim.GetBool("isReloading") || pistol.isReloading);
        pistol.currentAmmo = 2;
        pistol.reserveAmmo = 3;
        Frames(1, KeyCode.R);
        Assert.Equal((5, 0), (pistol.currentAmmo, pistol.reserveAmmo));
    }

    [Fact]
    public void PickupsGiveTheirGunAndAreDestroyed()
    {
        Assert.Equal((weapons.weaponAttacks[0], weapons.weaponReloads[0], weapons.emptySound), (weapons.pistol.attackSound, weapons.pistol.reloadSound, weapons.pistol.emptySound));
        Assert.Null(Object.FindObjectOfType<PistolPickup>());
        RiflePickup riflePickup = Object.FindObjectOfType<RiflePickup>();
        Near(new Vector3(Sin(2), 0, Sin(88)), riflePickup.transform.forward);
        GameObject stranger = new GameObject("Stranger");
        stranger.transform.position = new Vector3(3, 0, 0);
        stranger.AddComponent<SphereCollider>();
        Frames(1);
        Assert.True(riflePickup);

        AutoRifle rifle = Pick<AutoRifle>(3);
        Assert.False(riflePickup);
        Assert.Equal((weapons.weaponAttacks[1], weapons.weaponReloads[1], weapons.emptySound), (rifle.attackSound, rifle.reloadSound, rifle.emptySound));
        Frames(1, KeyCode.Mouse0);
        Assert.Equal((29, 12), (rifle.currentAmmo, weapons.pistol.currentAmmo));

        Shotgun shotgun = Pick<Shotgun>(-3);
        Assert.Null(Object.FindObjectOfType<ShotgunPickup>());
        Assert.Equal((weapons.weaponAttacks[6], weapons.weaponReloads[6], weapons.emptySound), (shotgun.attackSound, shotgun.reloadSound, shotgun.emptySound));
        Assert.Equal(new[] { shotgun }, weapons.GetComponents<WeaponClass>().Where(w => w.enabled));
    }

    static float Sin(float degrees) => (float)System.Math.Sin(degrees * System.Math.PI / 180);
}
