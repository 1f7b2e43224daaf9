using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using GercStudio.USK.Scripts;
using Photon.Pun;
using UnityEngine;

// The play scene and the prefabs, as their scene and prefab assets would hold them.
public static class Scene
{
    // Builds the scene around the local player, with a second player of the room in front of the camera.
    public static void Build()
    {
        GameObject bulletHole = Prefab("BulletHole", () => new GameObject("BulletHole"));
        GameObject player = Prefab("Player", () => Rig(bulletHole));

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 1.6f, 1);
        camera.AddComponent<Camera>();
        camera.AddComponent<CinemachineFreeLook>();
        camera.AddComponent<CameraFollow>();

        new GameObject("PlayerSelection").AddComponent<PlayerSelection>().characterOptions = new[] { player };
        new GameObject("PlayerSpawnManager").AddComponent<PlayerSpawnManager>().playerSpawnerPrefab = Prefab("Spawner", Spawner);

        GameObject randomizer = new GameObject("WeaponRandomizer");
        randomizer.AddComponent<PhotonView>();
        WeaponRandomizer weapons = randomizer.AddComponent<WeaponRandomizer>();
        weapons.allWeapons = new List<string> { "Pistol", "SemiRifle", "AutoRifle", "BurstRifle", "Shotgun", "Sniper" };
        weapons.weaponOptions = new List<string>();

        Pickup<PistolPickup>(0);
        Pickup<RiflePickup>(3);
        Pickup<ShotgunPickup>(-3);

        int local = PhotonNetwork.LocalPlayer.ActorNumber;
        PhotonNetwork.JoinAs(local == 1 ? 2 : 1);
        PhotonNetwork.Instantiate("Player", new Vector3(0, 0, 10), Quaternion.identity);
        PhotonNetwork.JoinAs(local);
    }

    // Registers the factory that makes the prefab; the asset it returns is inactive and lends only its name.
    static GameObject Prefab(string name, Func<GameObject> make)
    {
        PhotonNetwork.Prefabs[name] = make;
        GameObject asset = new GameObject(name);
        asset.SetActive(false);
        return asset;
    }

    static GameObject Spawner()
    {
        GameObject spawner = new GameObject("Spawner");
        TestPlayerSpawn spawn = spawner.AddComponent<TestPlayerSpawn>();
        spawn.photonView = spawner.AddComponent<PhotonView>();
        spawn.playerSpawnList = new List<Transform> { Child(spawner.transform, "SpawnPoint1", 0, 0, 0), Child(spawner.transform, "SpawnPoint2", 0, 0, 10) };
        spawn.playerSpawnList.ForEach(point => point.gameObject.AddComponent<TestSpawnLocation>());
        return spawner;
    }

    public static GameObject Rig(GameObject bulletHole)
    {
        GameObject player = new GameObject("Player");
        player.AddComponent<PhotonView>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SphereCollider>();
        BodyPart(player, "Body", 1, .45f, 1);
        BodyPart(player, "Head", 1.6f, .25f, 2);
        player.AddComponent<ThirdPersonMovement>().cameraFollowLocation = Child(player.transform, "CameraFollowLocation", 0, 1.6f, 0).gameObject;
        player.AddComponent<Movement>();
        player.AddComponent<PlayerController>();
        WeaponManager weapons = player.AddComponent<WeaponManager>();
        weapons.bulletHolePrefab = bulletHole;
        weapons.weaponAttacks = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "Attack" + i }).ToArray();
        weapons.weaponReloads = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "Reload" + i }).ToArray();
        weapons.emptySound = new AudioClip { name = "Empty" };
        player.AddComponent<TestHealth>();
        player.AddComponent<TestWeaponController>();

        IKControl ik = player.AddComponent<IKControl>();
        ik.spine = Child(player.transform, "Spine", 0, 1.2f, 0);
        ik.playerRightHand = Child(ik.spine, "RightHand", .3f, 0, .2f);
        Weapon weapon = Child(ik.spine, "WeaponModel", 0, 0, .3f).gameObject.AddComponent<Weapon>();
        ik.rightHandPosition = weapon.rightHandPosition = Child(weapon.transform, "RightGrip", .05f, 0, 0);
        ik.leftHandPosition = weapon.leftHandPosition = Child(weapon.transform, "LeftGrip", 0, 0, .3f);
        return player;
    }

    static void BodyPart(GameObject player, string name, float height, float radius, float damageMultiplayer)
    {
        Transform part = Child(player.transform, name, 0, height, 0);
        part.gameObject.AddComponent<SphereCollider>().radius = radius;
        part.gameObject.AddComponent<BodyPartCollider>().damageMultiplayer = damageMultiplayer;
    }

    static void Pickup<T>(float x) where T : WeaponPickup, new()
    {
        GameObject pickup = new GameObject(typeof(T).Name);
        pickup.transform.position = new Vector3(x, 0, 0);
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        pickup.AddComponent<T>();
    }

    static Transform Child(Transform parent, string name, float x, float y, float z)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        child.localPosition = new Vector3(x, y, z);
        return child;
    }
}
