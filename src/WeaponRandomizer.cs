/*
 * Master-only component that hands each player a random, distinct weapon name. Other clients
 * destroy its network object. Start draws one name per player in the room from allWeapons into
 * weaponOptions. Update keeps re-scanning TestWeaponController objects until their count equals
 * the player count. It then draws extra names if needed and assigns them by index, a single time.
 */
using GercStudio.USK.Scripts;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponRandomizer : MonoBehaviour
{
    public List<string> allWeapons;
    public List<string> weaponOptions;
    bool weaponsGiven = false;
    public TestWeaponController[] playerWeapons;

    Photon.Pun.PhotonView photonView;

    private void Start()
    {
        photonView = GetComponent<Photon.Pun.PhotonView>();

        if (!Photon.Pun.PhotonNetwork.LocalPlayer.IsMasterClient)
        {
            Photon.Pun.PhotonNetwork.Destroy(this.gameObject);
            return;
        }

        //Randomize weapons for player number of players
        for (int i = 0; i < Photon.Pun.PhotonNetwork.CurrentRoom.PlayerCount; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, allWeapons.Count);
            weaponOptions.Add(allWeapons[randomIndex]);
            // Removing each drawn name keeps names from repeating, so allWeapons needs at least as
            // many entries as names drawn.
            allWeapons.RemoveAt(randomIndex);
        }

        playerWeapons = FindObjectsOfType<TestWeaponController>();
    }

    private void Update()
    {
        //Assign Weapons to the players when they spawn in
        if (playerWeapons.Length < Photon.Pun.PhotonNetwork.CurrentRoom.PlayerCount)
        {
            playerWeapons = FindObjectsOfType<TestWeaponController>();
        }
        if (playerWeapons.Length == Photon.Pun.PhotonNetwork.CurrentRoom.PlayerCount && !weaponsGiven)
        {
            //Randomize weapons for players who joined after Start
            while (weaponOptions.Count < playerWeapons.Length)
            {
                int randomIndex = UnityEngine.Random.Range(0, allWeapons.Count);
                weaponOptions.Add(allWeapons[randomIndex]);
                allWeapons.RemoveAt(randomIndex);
            }
            for (int i = 0; i < playerWeapons.Length; i++)
            {
                // The order FindObjectsOfType returns decides which controller gets which name.
                playerWeapons[i].weaponName = weaponOptions[i];
            }
            // The flag stops later frames from reassigning names.
            weaponsGiven = true;
        }
    }
}
