// Stand-in for Mirror: this machine is the host and no other client joins, so commands and RPCs run here at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mirror
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }

        // This machine is the host, so every networked object is on its server.
        public bool isServer => true;
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public GameObject playerPrefab;
        GameObject localPlayer;

        void Awake() => singleton = this;

        public void StartHost()
        {
            localPlayer = Instantiate(playerPrefab, playerPrefab.transform.position, playerPrefab.transform.rotation);
            foreach (var behaviour in localPlayer.components.OfType<NetworkBehaviour>()) behaviour.isLocalPlayer = true;
        }

        public void StopClient()
        {
            Destroy(localPlayer);
            NetworkServer.spawned.ForEach(Destroy);
            NetworkServer.spawned.Clear();
        }
    }

    public static class NetworkServer
    {
        internal static readonly List<GameObject> spawned = new List<GameObject>();

        public static void Spawn(GameObject obj) => spawned.Add(obj);
    }

    public class CommandAttribute : Attribute { }

    public class ClientRpcAttribute : Attribute { }

    public class ServerAttribute : Attribute { }

    public class SyncVarAttribute : Attribute { }
}
