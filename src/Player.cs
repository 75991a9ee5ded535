/*
 * Holds a player's username, which Mirror syncs from server to clients.
 */
using Mirror;
using UnityEngine;

public class Player : NetworkBehaviour
{
    [SyncVar]
    public string username;
}
