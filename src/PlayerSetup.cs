/*
 * Sets up each spawned player object for Mirror networking. On client start, every copy registers
 * its Player with the GameManager under a key taken from its network id. In Start, remote copies
 * turn off the listed components, the character controller and the minimap sprite. The local copy
 * instead records itself as the active player, locks the cursor and loads the saved name. A name
 * goes to the server through CmdSetName and back to every client through RpcSetName, and OnDisable
 * deregisters by transform name.
 */
using Mirror;
using UnityEngine;

[RequireComponent(typeof(InputManager))]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(PlayerManager))]
[RequireComponent(typeof(PlayerController))]
public class PlayerSetup : NetworkBehaviour
{
    [SerializeField]
    uint otherNetIDs = 8;

    GameManager GameManager;
    PlayerManager PlayerManager;

   public int netIDSetup;

   [SerializeField]
   InputManager InputManager;

    //Component to disable on remote clients
    [SerializeField]
    Behaviour[] componentsToDisable;

    public string name;

    public override void OnStartClient()
    {
        base.OnStartClient();

        uint _netID = GetComponent<NetworkIdentity>().netId;
        // The key is the network id minus 9 as text, e.g. netId 12 registers as "3".
        string _netIDName = (_netID - 9).ToString();
        Player _player = GetComponent<Player>();

        GameManager.RegisterPlayer(_netIDName, _player);
    }

    void Start()
    {
     
        //-----------------------------------------------
        if (!isLocalPlayer)
        {
            for (int i = 0; i < componentsToDisable.Length; i++)
            {
                if(componentsToDisable[i] != null)
                {
                    componentsToDisable[i].enabled = false;
                }
            }
            GetComponent<CharacterController>().enabled = false;
            gameObject.transform.Find("Minimap").GetComponent<SpriteRenderer>().enabled = false;

        }
        //-----------------------------------------------
        else
        {
            GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            PlayerManager = GetComponent<PlayerManager>();

            GameManager.ActivePlayer = gameObject;

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // Reads the name that SetPlayerName stored under the same key; StartCmdSetName sends
            // it on later.
            name = PlayerPrefs.GetString("PlayerName");

            Debug.Log(transform.name);
        }
    }

    //-----------------------------------------------

    public void StartCmdSetName()
    {
        CmdSetName(transform.name, name);
    }

    [Command]
    void CmdSetName(string _playerID, string _name)
    {
        // Runs on the server and rebroadcasts the values unchanged, so every client, the sender
        // included, applies the name.
        RpcSetName(_playerID, _name);
    }
    [ClientRpc]
    void RpcSetName(string _playerID, string _name)
    {
        Player _player = GetComponent<Player>();

        Debug.Log(_name);

        if(_player != null)
        {
            _player.name = _name;
        }
    }
    
    void OnDisable()
    {
        GameManager.DeRegisterPlayer(transform.name);
    }
}
