// Stand-in for the Mirror networking library, in one process: the server and every player live
// here, commands and RPCs are plain calls, and the first player to join is this client's own.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mirror
{
    public class NetworkIdentity : MonoBehaviour
    {
        public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();

        public uint netId;
        public bool isLocalPlayer;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer => GetComponent<NetworkIdentity>().isLocalPlayer;

        public virtual void OnStartClient()
        {
        }
    }

    public static class NetworkClient
    {
        public static bool active;
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        bool serverActive;
        uint nextNetId = 1;

        // Every scene object with a NetworkIdentity gets the next netId, in scene order.
        public void StartServer()
        {
            serverActive = true;
            foreach (NetworkIdentity identity in GameObject.all.Where(o => o.inScene).Select(o => o.GetComponent<NetworkIdentity>()).Where(i => i != null).ToList())
            {
                Spawn(identity);
            }
        }

        // A client joins: its player is made from the player prefab, and the first one is local.
        public GameObject AddPlayer()
        {
            if (!serverActive)
            {
                Debug.LogError("NetworkManager: the server is not running");
                return null;
            }
            GameObject player = Instantiate(playerPrefab);
            NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
            identity.isLocalPlayer = !NetworkClient.active;
            NetworkClient.active = true;
            Spawn(identity);
            foreach (NetworkBehaviour behaviour in player.GetComponentsInChildren<NetworkBehaviour>())
            {
                behaviour.OnStartClient();
            }
            return player;
        }

        void Spawn(NetworkIdentity identity)
        {
            identity.netId = nextNetId++;
            NetworkIdentity.spawned[identity.netId] = identity;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
    }
}
