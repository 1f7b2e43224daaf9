// Stand-in for Photon PUN (Photon.Pun) and its game server: one room in one process. The host joins it as an
// actor (JoinAs, also to act as another client) and registers the factories that Instantiate makes prefabs with.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        static int lastViewID;

        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

        public static Room CurrentRoom { get; private set; }

        public static Player LocalPlayer { get; private set; }

        // The first player who joined the room.
        public static Player MasterClient => CurrentRoom?.Players[0];

        public static Player JoinAs(int actorNumber)
        {
            CurrentRoom ??= new Room();
            LocalPlayer = CurrentRoom.Players.Find(p => p.ActorNumber == actorNumber);
            if (LocalPlayer == null) CurrentRoom.Players.Add(LocalPlayer = new Player { ActorNumber = actorNumber });
            return LocalPlayer;
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            GameObject instance = Prefabs[prefabName]();
            instance.transform.position = position;
            instance.transform.rotation = rotation;
            foreach (PhotonView view in instance.GetComponents<PhotonView>())
            {
                view.ViewID = ++lastViewID;
                view.Owner = LocalPlayer;
            }
            return instance;
        }

        public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

        public static void Disconnect() => CurrentRoom = null;
    }

    public class Room
    {
        public readonly List<Player> Players = new List<Player>();

        public int PlayerCount => Players.Count;
    }

    public class Player
    {
        public int ActorNumber;

        public bool IsMasterClient => this == PhotonNetwork.MasterClient;
    }

    public class PhotonView : MonoBehaviour
    {
        Player owner;
        public int ViewID;

        // A view nobody owns belongs to the master client.
        public Player Owner { get => owner ?? PhotonNetwork.MasterClient; set => owner = value; }

        public bool IsMine => Owner == PhotonNetwork.LocalPlayer;

        // Every client's copy of this view is this one object, so the call reaches every target at once.
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                foreach (MethodInfo method in behaviour.GetType().GetMethods())
                {
                    if (method.Name == methodName && method.IsDefined(typeof(PunRPC))) method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, parameters, null);
                }
            }
        }
    }

    public enum RpcTarget { AllBuffered, AllViaServer }

    public class PunRPC : Attribute
    {
    }
}
