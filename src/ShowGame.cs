/*
 * Shows and hides the minimap and the sabotage map for the local player. Start runs on the local
 * copy only. It finds the scene maps by name and the player's own child of the minimap name, hides
 * all of them, and wires the cafeteria doors button. The four client methods then toggle the maps
 * and expose their state through mapOpen and sabotageMapOpen. Each returns with a warning when no
 * client is active, and returns silently on remote copies.
 */
using UnityEngine;
using Mirror;
using UnityEngine.UI;

public class ShowGame : NetworkBehaviour
{
    [SerializeField]
    string minimapName = "Minimap";
    [SerializeField]
    string sabotageMapName = "SabotageMap";

    GameObject minimapPlayer;
    GameObject minimap;

    GameObject sabotageMapPlayer;
    GameObject sabotageMap;

    /// <summary>
    /// Read-only from outside; only the methods of this class change these flags.
    /// </summary>
    public bool mapOpen { get; private set; }
    public bool sabotageMapOpen { get; private set; }


    void Start()
    {
        // Only the local player's copy looks up and hides the scene maps, once, and sends the
        // sabotage command.
        if (!isLocalPlayer)
        {
            return;
        }

        mapOpen = false;
        minimapPlayer = gameObject.transform.Find(minimapName).gameObject;
        minimap = GameObject.Find(minimapName);
        // The scene maps must be active when Start looks them up, since GameObject.Find returns
        // only active objects; once hidden, they are reached through the cached references.
        minimap.SetActive(false);
        minimapPlayer.SetActive(false);

        sabotageMapOpen = false;
        sabotageMap = GameObject.Find(sabotageMapName);
        sabotageMap.SetActive(false);

        Button doorsCafeteriaButton = sabotageMap.transform.Find("Canvas").Find("RawImage").Find("DoorsCafeteria").GetComponent<Button>();
        // The cafeteria doors button sends the sabotage command through the local player's
        // PlayerManager.
        doorsCafeteriaButton.onClick.AddListener(GetComponent<PlayerManager>().CmdSabotageDoorsCafeteria);
    }

    [Client]
    public void OpenMap()
    {
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void ShowGame::OpenMap()' called when client was not active");
            return;
        }
        // Remote copies never ran the lookups in Start, so they return before touching the cached
        // maps.
        if (!isLocalPlayer)
        {
            return;
        }

        mapOpen = true;
        minimap.SetActive(true);
        minimapPlayer.SetActive(true);
    }

    [Client]
    public void CloseMap()
    {
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void ShowGame::CloseMap()' called when client was not active");
            return;
        }
        if (!isLocalPlayer)
        {
            return;
        }
        mapOpen = false;
        minimap.SetActive(false);
        minimapPlayer.SetActive(false);
    }

    [Client]
    public void OpenSabotageMap()
    {
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void ShowGame::OpenSabotageMap()' called when client was not active");
            return;
        }
        if (!isLocalPlayer)
        {
            return;
        }

        sabotageMapOpen = true;
        sabotageMap.SetActive(true);
        // The player's minimap child is shown with either map and hidden when either closes, so
        // closing one map while the other is open hides it too.
        minimapPlayer.SetActive(true);
    }

    [Client]
    public void CloseSabotageMap()
    {
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void ShowGame::CloseSabotageMap()' called when client was not active");
            return;
        }
        if (!isLocalPlayer)
        {
            return;
        }

        sabotageMapOpen = false;
        sabotageMap.SetActive(false);
        minimapPlayer.SetActive(false);
    }

}
