/*
 * Base class for ranged weapons that sit on the player object. Start gathers the player's
 * components and the scene camera. Update runs the cooldown and the R-key reload. Fire, called
 * from subclass Update methods, spends a round and sends one raycast per pellet from the camera.
 * It leaves a networked bullet hole on hits and sends a TakeDamage RPC to any body part struck.
 * StartReload moves ammo at once and blocks Fire until StopReload runs after reloadDuration.
 */
using GercStudio.USK.Scripts;
using UnityEngine;
using Photon.Pun;

public abstract class WeaponClass : MonoBehaviour
{
    public AttackType attackStyle;
    public float fireRate;
    /// <summary>
    /// Seconds left before the next shot. Fire sets it to fireRate, and Update counts it down while
    /// it is above zero.
    /// </summary>
    public float attackDelay;
    public int damage;
    public AudioSource audSource;
    public AudioClip attackSound;
    public AudioClip reloadSound;
    public AudioClip emptySound;
    public float reloadDuration;
    public GameObject playerCam;
    public GameObject muzzleFlashPrefab;
    public GameObject muzzleFlashLocation;
    public int maxClipSize;
    public int currentAmmo;
    public int reserveAmmo;
    public float range;

    /// <summary>
    /// Shared by every ray, so each Raycast call overwrites the previous result.
    /// </summary>
    RaycastHit hit;
    public PhotonView photonView;
    public PlayerController player;
    public Animator anim;
    public bool isReloading;
    public float spread;
    public GameObject bulletHolePrefab;
    public WeaponManager weaponManager;
    /// <summary>
    /// Zero means one ray per shot. Any positive count fires that many independently spread rays.
    /// </summary>
    public int pellets;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // Components are looked up on this object, and the pickups add weapons to the
        // WeaponManager's object.
        photonView = GetComponent<PhotonView>();
        player = GetComponent<PlayerController>();
        anim = GetComponent<Animator>();
        // Uses the first Camera found in the scene as the origin and aim reference for every ray.
        playerCam = FindObjectOfType<Camera>().gameObject;
        audSource = GetComponent<AudioSource>();
        weaponManager = GetComponent<WeaponManager>();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // While the Death flag is set, the cooldown freezes and reload input is ignored.
        if (anim.GetBool("Death"))
        {
            return;
        }

        if (attackDelay > 0)
        {
            attackDelay -= Time.deltaTime;
        }

        // Only the owning client reacts to the reload key.
        if (Input.GetKeyDown(KeyCode.R) && photonView.IsMine)
        {
            StartReload();
        }
    }

    public void Fire()
    {
        if (isReloading || !photonView.IsMine)
        {
            return;
        }

        Debug.Log("Attempting to Shoot");
        // An empty clip plays the empty sound and returns before attackDelay is set.
        if (currentAmmo == 0)
        {
            audSource.PlayOneShot(emptySound);
            return;
        }

        // Turns the player to the camera, because the aim point below is built from
        // player.transform.forward.
        player.transform.rotation = playerCam.transform.rotation;

        Debug.Log("Player should rotate");

        currentAmmo -= 1;

        attackDelay = fireRate;

        anim.SetBool("isShooting", true);
        audSource.PlayOneShot(attackSound);

        if (pellets > 0)
        {
            for (int i = 0; i < pellets; i++)
            {
                // The aim point sits 1000 units ahead, shifted by up to ±spread along the camera's
                // up and right. With spread 80 that is about ±4.6° per axis.
                Vector3 targetPoint = playerCam.transform.position + player.transform.forward * 1000;

                targetPoint += Random.Range(-spread, spread) * playerCam.transform.up;
                targetPoint += Random.Range(-spread, spread) * playerCam.transform.right;

                Vector3 direction = targetPoint - playerCam.transform.position;
                direction.Normalize();

                // Rays start at the camera and stop at range, so targets beyond range are never
                // hit.
                Physics.Raycast(playerCam.transform.position, direction, out hit, range);

                Debug.Log("Raycast occured");
                if (hit.collider)
                {
                    Debug.Log("Hit Sumthin");
                    BodyPartCollider target = hit.collider.GetComponent<BodyPartCollider>();

                    // The bullet hole is raised 0.001 along the surface normal and turned to face
                    // outward along it.
                    PhotonNetwork.Instantiate(this.bulletHolePrefab.name, hit.point + hit.normal * 0.001f, Quaternion.identity, 0).transform.LookAt(hit.point + hit.normal);
                    if (target)
                    {
                        PhotonView hitPlayer = target.GetComponentInParent<PhotonView>();
                        Debug.Log(this.photonView);
                        // Damage is multiplied by the body part's damageMultiplayer. The RPC goes
                        // through the server to all clients on the victim's PhotonView, with the
                        // shooter's ViewID.
                        hitPlayer.RPC("TakeDamage", RpcTarget.AllViaServer, damage * target.damageMultiplayer, this.photonView.ViewID);
                    }
                }
            }
        }
        else
        {
            Vector3 targetPoint = playerCam.transform.position + player.transform.forward * 1000;

            targetPoint += Random.Range(-spread, spread) * playerCam.transform.up;
            targetPoint += Random.Range(-spread, spread) * playerCam.transform.right;

            Vector3 direction = targetPoint - playerCam.transform.position;

            direction.Normalize();

            Physics.Raycast(playerCam.transform.position, direction, out hit, range);

            Debug.Log("Raycast occured");
            if (hit.collider)
            {
                Debug.Log("Hit Sumthin");
                BodyPartCollider target = hit.collider.GetComponent<BodyPartCollider>();

                PhotonNetwork.Instantiate(this.bulletHolePrefab.name, hit.point + hit.normal * 0.001f, Quaternion.identity, 0).transform.LookAt(hit.point + hit.normal);
                if (target)
                {
                    PhotonView hitPlayer = target.GetComponentInParent<PhotonView>();
                    Debug.Log(this.photonView);
                    hitPlayer.RPC("TakeDamage", RpcTarget.AllViaServer, damage * target.damageMultiplayer, this.photonView.ViewID);
                }
            }
        }

        

        // The shooting animation flag is cleared 0.1 s after each shot.
        Invoke("CancelAnimation", 0.1f);
    }

    private void CancelAnimation()
    {
        anim.SetBool("isShooting", false);
    }

    public void StartReload()
    {
        // Example: with maxClipSize 30, currentAmmo 12 and reserveAmmo 10, clipSpace is 18, which
        // exceeds the reserve, so the clip becomes 22 and the reserve 0.
        int clipSpace = maxClipSize - currentAmmo;

        if (reserveAmmo >= clipSpace)
        {
            reserveAmmo -= clipSpace;
            currentAmmo = maxClipSize;
        }
        else
        {
            currentAmmo += reserveAmmo;
            reserveAmmo = 0;
        }

        // Ammo is already moved at this point, and the flag only makes Fire return early until
        // StopReload runs.
        isReloading = true;
        audSource.PlayOneShot(reloadSound);

        anim.SetBool("isReloading", true);
        Invoke("StopReload", reloadDuration);
    }

    public void StopReload()
    {
        isReloading = false;
        anim.SetBool("isReloading", false);
    }

    /// <summary>
    /// Labels how a weapon fires. Each subclass sets it, while the firing input itself lives in the
    /// subclass Update methods.
    /// </summary>
    public enum AttackType
    {
        single,
        burst,
        auto
    }
}
