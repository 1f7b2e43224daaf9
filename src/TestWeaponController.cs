using UnityEngine;

public class TestWeaponController : MonoBehaviour
{
    public string weaponName;
}
