/*
 * Starts the attached Mirror NetworkManager as a server, without a local client.
 */
using Mirror;
using UnityEngine;

public class AutoServerStart : MonoBehaviour
{
    private void Start()
    {
        GetComponent<NetworkManager>().StartServer();
    }
}
