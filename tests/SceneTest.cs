/*
 * Shared base for the scene tests. Its constructor resets engine and network state before every
 * test, and its helpers step frames and find local or remote networked components.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene in a new room that actor 1, the master, has joined.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        PhotonNetwork.Disconnect();
        PhotonNetwork.JoinAs(1);
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) Engine.Step(.1f, keys);
    }

    protected static T Local<T>() where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.GetComponent<PhotonView>().IsMine);

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");

    protected static T Remote<T>() where T : Component => Object.FindObjectsOfType<T>().First(c => !c.GetComponent<PhotonView>().IsMine);
}
