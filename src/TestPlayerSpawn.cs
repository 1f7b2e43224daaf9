/*
 * Holds the shared list of spawn transforms. Start destroys the network object unless the master
 * client owns it. RemoveLowestSpawn drops the list's first entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class TestPlayerSpawn : MonoBehaviour
{
    public List<Transform> playerSpawnList;
    public PhotonView photonView;

    public void Start()
    {
        if (!photonView.Owner.IsMasterClient)
        {
            PhotonNetwork.Destroy(this.gameObject);
        }

        TestSpawnLocation[] spawnLocations = FindObjectsOfType<TestSpawnLocation>();
    }

    private void Update()
    {
        
    }

    public void CallRPC()
    {
        // The AllBuffered RPC runs on every client, and clients that join later also run it, so
        // the lists stay alike.
        this.photonView.RPC("RemoveLowestSpawn", RpcTarget.AllBuffered);
    }

    [PunRPC]
    public void RemoveLowestSpawn()
    {
        playerSpawnList.RemoveAt(0);
    }
}
