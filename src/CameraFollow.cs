/*
 * Points the scene's Cinemachine free-look camera at the local player. FindPlayer scans every
 * ThirdPersonMovement, takes the first one whose PhotonView IsMine, and hands its
 * cameraFollowLocation to both LookAt and Follow. Update repeats the search each frame until
 * myPlayer is set, so a player that spawns after this component starts is still found.
 */
using UnityEngine;
using Cinemachine;

public class CameraFollow : MonoBehaviour
{
    public GameObject myPlayer;
    public Vector3 offset;
    public ThirdPersonMovement[] listOfPlayers;

    CinemachineFreeLook freeLook;

    private void Start()
    {
        FindPlayer();
    }

    private void Update()
    {
        if (!myPlayer)
        {
            FindPlayer();
        }
    }

    private void FindPlayer()
    {
        freeLook = FindObjectOfType<CinemachineFreeLook>();
        listOfPlayers = GameObject.FindObjectsOfType<ThirdPersonMovement>();

        foreach (ThirdPersonMovement player in listOfPlayers)
        {
            if (player.GetComponent<Photon.Pun.PhotonView>().IsMine)
            {
                myPlayer = player.cameraFollowLocation;
                freeLook.LookAt = myPlayer.transform;
                freeLook.Follow = myPlayer.transform;
                // Stops at the first owned player, so the camera is not reassigned.
                return;
            }
        }
    }
}
