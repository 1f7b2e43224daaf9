/*
 * Checks where and when the local player spawns, which spawner objects survive for master and
 * non-master actors, and the camera binding. Actors are switched with JoinAs around instantiation
 * to decide ownership.
 */
using Cinemachine;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SpawnTests : SceneTest
{
    /// <summary>
    /// Instantiating while actor 1 is current makes the spawner the master's. Switching to actor 4
    /// afterwards runs the rest of the test as a non-master.
    /// </summary>
    static TestPlayerSpawn MasterSpawner()
    {
        TestPlayerSpawn spawner = PhotonNetwork.Instantiate("Spawner", new Vector3(), Quaternion.identity).GetComponent<TestPlayerSpawn>();
        PhotonNetwork.JoinAs(4);
        return spawner;
    }

    [Fact]
    public void MasterSpawnsAtFirstPoint()
    {
        Scene.Build();
        Frames(1);
        Assert.Equal(new Vector3(), Local<PlayerController>().transform.position);
        Assert.Equal(1, Local<PhotonView>().Owner.ActorNumber);
    }

    [Fact]
    public void OtherActorUsesMasterSpawnerAndDropsItsOwn()
    {
        Scene.Build();
        TestPlayerSpawn master = MasterSpawner();
        Frames(2);
        Assert.Equal(master.playerSpawnList[1].position, Local<PlayerController>().transform.position);
        // Assert.Single with an expected value requires the master's spawner to be the only one
        // left, so every other spawner must be gone.
        Assert.Single(Object.FindObjectsOfType<TestPlayerSpawn>(), master);
    }

    [Fact]
    public void WithoutMasterSpawnerSpawnsOneSecondLater()
    {
        PhotonNetwork.JoinAs(4);
        Scene.Build();
        Frames(2);
        Assert.Empty(Object.FindObjectsOfType<TestPlayerSpawn>());
        PhotonNetwork.JoinAs(1);
        TestPlayerSpawn master = MasterSpawner();
        // Counting from the build, the player is still absent after ten 0.1 s frames and appears
        // on the eleventh.
        Frames(8);
        Assert.Null(Local<PlayerController>());
        Frames(1);
        Assert.Equal(master.playerSpawnList[1].position, Local<PlayerController>().transform.position);
    }

    [Fact]
    public void CallRPCDropsLowestPointAndNoPointsLeavesTheRoom()
    {
        TestPlayerSpawn master = PhotonNetwork.Instantiate("Spawner", new Vector3(), Quaternion.identity).GetComponent<TestPlayerSpawn>();
        Transform second = master.playerSpawnList[1];
        master.CallRPC();
        // Ending as exactly the old second entry shows that the list started with two points and
        // lost its first.
        Assert.Equal(new[] { second }, master.playerSpawnList);
        master.CallRPC();
        Scene.Build();
        Frames(1);
        Assert.Null(PhotonNetwork.CurrentRoom);
        Assert.Equal(0, SceneManager.loadedScene);
        Assert.Empty(Object.FindObjectsOfType<Transform>());
    }

    [Fact]
    public void CameraFollowsLocalPlayerOnceItExists()
    {
        Scene.Build();
        CinemachineFreeLook freeLook = Object.FindObjectOfType<CinemachineFreeLook>();
        Frames(1);
        Transform target = Local<ThirdPersonMovement>().cameraFollowLocation.transform;
        Assert.Same(target, freeLook.Follow);
        Assert.Same(target, freeLook.LookAt);
    }
}
