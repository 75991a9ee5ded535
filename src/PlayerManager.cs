/*
 * Relays each player's actions over the network with Mirror: the owning client calls a Cmd method,
 * which runs on the server, and the server calls a matching Rpc method that runs on every client.
 * Each client then updates the shared GameManager lists, the chat and progress UI, and the cursor
 * state itself. In a kill, a body tinted with the victim's material is spawned, the victim is
 * marked dead and dropped from both teams, and the game ends if crewmates no longer outnumber
 * impostors. A meeting stops game time, runs a timed discussion and then a voting window, and then
 * restores play, calls VoteOut and calls Respawn.
 */
using Mirror;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a chat line's text with the Text component that shows it; the list only ever grows.
/// </summary>
[System.Serializable]
public class Message
{
    public string text;
    public Text textObject;
}

public class PlayerManager : NetworkBehaviour
{
    private GameManager GameManager;
    private InputManager InputManager;
    private ProgressBar progressBar;


    [Header("Chat")]
    [SerializeField] private List<Message> messages = new List<Message>();
    [SerializeField] private GameObject textPrefab;
    [SerializeField] private GameObject chatContentPanel;
    private Meeting meeting;

    [Header("Meeting")]
    public float discussingTime = 10f;
    public float votingTime = 5f;
    private GameObject meetingScreen;
    [SerializeField] private string meetingInputFieldName = "ChatInput";

    [SerializeField] private GameObject deadPlayerPrefab;
    /// <summary>
    /// Offset subtracted, together with 1, from a netId to get a zero-based index into materials.
    /// </summary>
    [SerializeField] private int otherNetIDs;

    /// <summary>
    /// Layer given to a killed player and to its mesh child.
    /// </summary>
    [SerializeField] private int deadLayerIndex = 9;
    [SerializeField] private string meshName = "Astronaut_Mesh";
    [SerializeField] private string deadTag = "Dead";
    [SerializeField] private string deadBodyTag = "DeadBody";

    private int playerIDPlayerManager;

    /// <summary>
    /// Indexed by player position in Start and by the derived id for dead bodies, so it needs at
    /// least one entry per player.
    /// </summary>
    public Material[] materials;

    // Start is called before the first frame update
    void Start()
    {
        // Scene objects are found by name, so GameManager and UI (with Progress and Meeting
        // children) must exist when Start runs.
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        InputManager = gameObject.GetComponent<InputManager>();
        progressBar = GameObject.Find("UI").transform.Find("Progress").GetComponent<ProgressBar>();


        Transform PlayerUI = GameObject.Find("UI").transform;

        meetingScreen = PlayerUI.transform.Find("Meeting").gameObject;
        Transform meetingCanvas = meetingScreen.transform.Find("Canvas");
        chatContentPanel = meetingCanvas.transform.Find("_Chat").transform.Find("Scroll View").transform.Find("Viewport").transform.Find("Content").gameObject;
        
        meeting = meetingScreen.GetComponent<Meeting>();

        // Example: netId 5 with otherNetIDs 2 gives 2. If netId is smaller than 1 + otherNetIDs,
        // the uint subtraction wraps and Convert.ToInt32 throws.
        playerIDPlayerManager = System.Convert.ToInt32(GetComponent<NetworkIdentity>().netId - 1 - otherNetIDs);

        Player[] allPlayers = GameManager.GetAllPlayers();
        for (int i = 0; i < allPlayers.Length; i++)
        {
            // Renderer.materials returns a copy of the array, so slot 0 is replaced and the array
            // is assigned back. Player i gets materials[i].
            Material[] temp = allPlayers[i].transform.Find("Astronaut_Mesh").GetComponent<SkinnedMeshRenderer>().materials;
            temp[0] = materials[i];
            allPlayers[i].transform.Find("Astronaut_Mesh").GetComponent<SkinnedMeshRenderer>().materials = temp;
        }
    }

    [Command]
    public void CmdStartGame()
    {
        GameManager.ServerStartGame();
    }

    [Command]
    public void CmdSabotageDoorsCafeteria()
    {
        GameManager.GameManagerSabotageDoorsCafeteria();
    }

    #region Kill
    [Command]
    public void CmdInstantiateKilledBody(Vector3 rotation, Vector3 position, uint PlayerIDRaw, GameObject killedPlayer)
    {
        RpcInstantiateKilledBody(rotation, position, PlayerIDRaw, killedPlayer);
    }

    [ClientRpc]
    private void RpcInstantiateKilledBody(Vector3 rotation, Vector3 position, uint PlayerIDRaw, GameObject killedPlayer)
    {
        GameObject deadPlayer = Instantiate(deadPlayerPrefab, position, Quaternion.Euler(rotation));
        // Same mapping as in Start, from the raw netId to a material index.
        int NetID = System.Convert.ToInt32(PlayerIDRaw - 1 - otherNetIDs);
        Material[] temp = deadPlayer.GetComponent<MeshRenderer>().sharedMaterials;
        temp[0] = materials[NetID];
        deadPlayer.GetComponent<MeshRenderer>().sharedMaterials = temp;

        OnPlayerKilled(killedPlayer);
    }

    /// <summary>
    /// Runs on every client through the RPC. The dead layer, tag and isDead flag are what set the
    /// victim apart from living players.
    /// </summary>
    public void OnPlayerKilled(GameObject killedPlayer)
    {
        killedPlayer.layer = deadLayerIndex;
        killedPlayer.transform.Find(meshName).gameObject.layer = deadLayerIndex;
        killedPlayer.tag = deadTag;
        killedPlayer.GetComponent<InputManager>().isDead = true;
        GameManager.crewmates.Remove(killedPlayer);
        // An ejected impostor leaves its team before the count.
        GameManager.impostors.Remove(killedPlayer);

        // Example: with 2 crewmates and 1 impostor, one kill leaves 1 against 1, so the impostors
        // win.
        if(GameManager.crewmates.Count <= GameManager.impostors.Count)
        {
            CmdEndGameImpostors();
        }
    }

    [Command]
    private void CmdEndGameImpostors()
    {
        RpcEndGameImpostors();
    }
    [ClientRpc]
    private void RpcEndGameImpostors()
    {
        // Each client shows the result on its own active player, passing the current impostor
        // list.
        GameManager.ActivePlayer.GetComponent<Role>().WinImpostors(GameManager.impostors.ToArray());
    }
    #endregion

    #region Meeting

    [Command]
    public void CmdPauseForMeeting()
    {
        RpcPauseForMeeting();
    }

    [ClientRpc]
    public void RpcPauseForMeeting()
    {
        // Frees the cursor for the meeting UI and closes the map on every client.
        GameManager.ActivePlayer.GetComponent<InputManager>().pausedForChat = true;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;

        GameManager.ActivePlayer.GetComponent<ShowGame>().CloseMap();
    }

    [Command]
    public void CmdStartMeeting()
    {
        ServerMeetingSetNames();
    }
    [Server]
    private void ServerMeetingSetNames()
    {
        string[] temp = new string[GameManager.PlayersNames.Count];

        for (int i = 0; i < temp.Length; i++)
        {
            temp[i] = GameManager.PlayersNames[i];
        }

        RpcStartMeeting(temp);
    }

    [ClientRpc]
    private void RpcStartMeeting(string[] newPlayerNames)
    {
        meetingScreen.SetActive(true);
        meeting.OnMeetingStart();

        // Bodies are cleared so reported corpses do not remain after the meeting.
        foreach (GameObject deadBody in GameObject.FindGameObjectsWithTag(deadBodyTag))
        {
            Destroy(deadBody);
        }

        // Scaled time stops, which is why the meeting timer below waits in real time.
        Time.timeScale = 0;

        StartCoroutine(CloseMeetingScreen());
    }
    /// <summary>
    /// With the defaults, voting opens after 10 real seconds and the meeting ends 5 seconds later.
    /// </summary>
    private IEnumerator CloseMeetingScreen()
    {
        yield return new WaitForSecondsRealtime(discussingTime);
        meeting.EnableVoting();
        yield return new WaitForSecondsRealtime(votingTime);
        EndMeeting();
    }
    private void EndMeeting()
    {
        meetingScreen.SetActive(false);

        meeting.DisableVoting();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        // Time and input are restored before VoteOut and Respawn run on this client.
        Time.timeScale = 1f;
        GameManager.ActivePlayer.GetComponent<InputManager>().pausedForChat = false;

        GameManager.VoteOut();
        GameManager.Respawn();
    }

    [Command]
    public void CmdSendMessageToChat(string message)
    {
        RpcSendMessageToChat(message);
    }
    [ClientRpc]
    public void RpcSendMessageToChat(string message)
    {
        Message newMessage = new Message();

        newMessage.text = message;

        // Parented to the scroll view's Content object so the line appears in the chat list.
        GameObject newText = Instantiate(textPrefab, chatContentPanel.transform);

        newMessage.textObject = newText.GetComponent<Text>();

        newMessage.textObject.text = newMessage.text;

        messages.Add(newMessage);

    }
    [Command]
    public void CmdSkipVoting()
    {
        RpcSkipVoting();
    }

    [ClientRpc]
    private void RpcSkipVoting()
    {
        // Every client records the skipping player's object, so the skip lists stay alike across
        // clients.
        GameManager.playersThatSkippedGameManager.Add(this.gameObject);
    }

    [Command]
    public void CmdVoteForPlayer(GameObject votedForPlayer)
    {
        RpcVoteForPlayer(votedForPlayer);
    }

    [ClientRpc]
    private void RpcVoteForPlayer(GameObject votedForPlayer)
    {
        GameManager.votedForPlayerGameManager.Add(votedForPlayer);
    }

    #endregion

    #region Tasks

    [Command]
    public void CmdIncreaseProgress()
    {
        RpcIncreaseProgress();
    }

    [ClientRpc]
    private void RpcIncreaseProgress()
    {
        // Each client counts the finished task locally.
        progressBar.finishedTasks += 1;
    }

    #endregion

}
