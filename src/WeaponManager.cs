using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public GameObject bulletHolePrefab;
    public Pistol pistol;
    public AutoRifle autoRifle;
    public Shotgun shotgun;
    public AudioClip[] weaponAttacks;
    public AudioClip[] weaponReloads;
    public AudioClip emptySound;

    public void EquipPistol()
    {
        Equip(pistol);
    }

    public void EquipAutoRifle()
    {
        Equip(autoRifle);
    }

    public void EquipShotgun()
    {
        Equip(shotgun);
    }

    void Equip(WeaponClass weapon)
    {
        foreach (WeaponClass other in GetComponents<WeaponClass>())
        {
            other.enabled = other == weapon;
        }
    }
}
