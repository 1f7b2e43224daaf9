/*
 * Weapon model shown in the hands. Start records its local pose and hides it. DisableWeaponVisuals
 * restores that pose before hiding it, so re-enabling shows the model where it started.
 */
using GercStudio.USK.Scripts;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public Transform rightHandPosition;
    public Transform leftHandPosition;

    public GameObject pickupPrefab;

    Vector3 startPos;
    Quaternion startRot;

    private void Start()
    {
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        gameObject.SetActive(false);
    }

    public void DisableWeaponVisuals()
    {
        transform.localPosition = startPos;
        transform.localRotation = startRot;

        gameObject.SetActive(false);
    }
}
