/*
 * Keeps a static registry of spawned players keyed by "Player " plus their net ID, and before a
 * game it refreshes the tagged Players array each frame to pick a master player. ServerStartGame
 * draws impostor indices, opens the cafeteria doors and sends the indices to every client through
 * RpcStartGame, which moves those players from a crewmate list into an impostor list and activates
 * their roles. SetTasks then picks distinct task entries and UpdateTasks activates them on each
 * client for the local ActivePlayer. VoteOut tallies a meeting's votes, ejects at most one player
 * and checks both win conditions against the shared static team lists. Start must run before any
 * door method, since it fills the door array they loop over.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using TMPro;
using UnityEngine;

/// <summary>
/// One task's inspector-set data; ActivateTask shows its scene objects, and CheckIfFinished
/// compares FinishedParts with TaskLength to set the two finished flags.
/// </summary>
[System.Serializable]
public class Task
{
    public string TaskName;
    public string TaskDescription;
    public bool TaskActive;
    
    public int TaskLength;
    public int FinishedParts;
    public GameObject[] AllObjects;
    
    public bool CompletelyFinished;
    public bool PartiallyFinished;

    public void ActivateTask()
    {
        foreach (var o in AllObjects)
        {
            o.SetActive(true);
        }

        TaskActive = true;
    }

    /// <summary>
    /// With TaskLength 3, FinishedParts 2 marks the task partial, and 3 or more marks it complete
    /// and clears the partial flag; 0 parts also counts as partial.
    /// </summary>
    public void CheckIfFinished()
    {
        if (FinishedParts >= TaskLength)
        {
            CompletelyFinished = true;
            PartiallyFinished = false;
        }
        else
        {
            PartiallyFinished = true;
        }
    }
}

/// <summary>
/// This component is used to manage all players, tasks, impostors, etc.
/// </summary>
public class GameManager : NetworkBehaviour
{
    private const string PLAYER_ID_PREFIX = "Player ";

    /// <summary>
    /// Static, so every GameManager instance reads and writes the same registry; keys look like
    /// "Player 3".
    /// </summary>
    private static Dictionary<string, Player> players = new Dictionary<string, Player>();

    public List<string> PlayersNames = new List<string>();

    public Material[] materials;

    public GameObject[] Players;

    [SerializeField] private SkinnedMeshRenderer Mesh;
    [SerializeField] private Material eye;
    [SerializeField] private Material[] meshMats;

    /// <summary>
    /// Filled by RpcStartGame and shrunk by VoteOut; the win checks compare their counts.
    /// </summary>
    public static List<GameObject> impostors;
    public static List<GameObject> crewmates;
    private int[] impostorIDs;

    [SerializeField] private string serverManagerName = "ServerManager";
    [SerializeField] private ServerManager ServerManager;

    [SerializeField] private ProgressBar progressBar;

    [SerializeField] private PlayerManager playerManager;

    [Header("Game Start")]
    [SerializeField] TMP_Text crewTextImpoInfo;
    public int impostorsCount = 1;
    [SerializeField] private GameObject meetingObject;
    public float waitTime = 7f;
    
    [Header("Sabotaging")]
    public static Door[] doorScriptsCaferteria;
    
    [Header("Voting")]
    public List<GameObject> votedForPlayerGameManager;
    public List<GameObject> playersThatSkippedGameManager;
    public GameObject playerToEject;

    [SerializeField] private GameObject[] spawnPoints;
    public bool GameRunningGameManager = false;

    public static GameObject MasterPlayer;
    public GameObject ActivePlayer;

    public static GameObject[] TotalImpostors;

    public static GameObject[] TotalCrewmates;

    [Header("Tasks")] 
    public static Task[] activeTasks = new Task[0];
    public static int tasks = 3;
    public Task[] AllTasks;

    /// <summary>
    /// Maps each task name to its description; a repeated TaskName in AllTasks makes Add in Start
    /// throw.
    /// </summary>
    private Dictionary<string, string> allTasks = new Dictionary<string, string>();

    /// <summary>
    /// Called on Player to add itself to list of all players when spawned.
    /// </summary>
    /// <param name="_netID"></param>
    /// <param name="_player"></param>
    public static void RegisterPlayer(string _netID, Player _player)
    {
        // A net ID of "3" gives the key "Player 3"; the object is renamed to the same key so its
        // name can later be passed to GetPlayer, and a second registration with the same ID throws
        // in Add.
        string _playerID = PLAYER_ID_PREFIX + _netID;
        players.Add(_playerID, _player);
        _player.transform.name = _playerID;
        Debug.Log(_playerID + " successfully registered!");
    }

    /// <summary>
    /// Called when destroyed to remove from list of all players.
    /// </summary>
    /// <param name="_playerID"></param>
    public static void DeRegisterPlayer(string _playerID)
    {
        players.Remove(_playerID);
    }

    /// <summary>
    /// Method to get specific player when choosing to kill or vote for someone.
    /// </summary>
    /// <param name="_playerID">Player to get</param>
    /// <returns></returns>
    public static Player GetPlayer(string _playerID)
    {
        Debug.Log(_playerID);
        // The indexer throws KeyNotFoundException for an ID that was never registered or was
        // already removed.
        return players[_playerID];
    }
    
    /// <summary>
    /// Get all currently alive players in Game.
    /// </summary>
    /// <returns></returns>
    public static Player[] GetAllPlayers()
    {
        return players.Values.ToArray();
    }

    /// <summary>
    /// Draws each registered key next to its object's name in a screen area at (200, 200).
    /// </summary>
    private void OnGUI()
    {
        GUILayout.BeginArea(new Rect(200, 200, 200, 500));
        GUILayout.BeginHorizontal();

        foreach (string _playerID in players.Keys)
        {
            GUILayout.Label(_playerID + " - " + players[_playerID].transform.name);
        }
        GUILayout.EndVertical();

        GUILayout.EndArea();
    }

    private void Start()
    {
        if (ServerManager == null)
        {
            ServerManager = GameObject.Find(serverManagerName).GetComponent<ServerManager>();
        }
        playerManager.materials = materials;
        // Collects the Door components under the cafeteria's door object once; the static door
        // open and close methods loop over this array.
        doorScriptsCaferteria = GameObject.Find("_Environment").transform.Find("_Cafeteria").transform.Find("_InteractableObjects").Find("_Doors").GetComponentsInChildren<Door>();
        for (int i = 0; i < AllTasks.Length; i++)
        {
            allTasks.Add(AllTasks[i].TaskName, AllTasks[i].TaskDescription);
        }

        // Overwrites the static default, so SetTasks hands out one task per game unless this is
        // changed.
        tasks = 1;
    }

    public string GetTaskName(string _name)
    {
        // Returns the description stored for the given task name; an unknown name throws.
        return allTasks[_name];
    }

    /// <summary>
    /// Scans the active tasks linearly; with repeated names the last match wins, and no match
    /// returns null.
    /// </summary>
    public Task GetTask(string _name)
    {
        Task _task = null;
        foreach (var t in activeTasks)
        {
            if (t.TaskName == _name)
            {
                _task = t;
            }
        }
        return _task;
    }

    /// <summary>
    /// Until the game starts, refreshes Players every frame and makes the first found player the
    /// master whenever the previous master is gone; once the running flag is set, Players stays
    /// fixed for the game.
    /// </summary>
    private void Update()
    {
        if (GameRunningGameManager)
        {
            return;
        }
        Players = GameObject.FindGameObjectsWithTag("Player");
        if (Players.Length <= 0)
        {
            return;
        }
        if (MasterPlayer == null || Players.Contains(MasterPlayer) == false)
        {
            MasterPlayer = Players[0];
            MasterPlayer.GetComponent<PlayerController>().MasterPlayer = true;
        }

    }
    /// <summary>
    /// Called when all players are connected to the game.
    /// </summary>
    public void ServerStartGame()
    {
        impostorIDs = new int[impostorsCount];
        for (int i = 0; i < impostorsCount; i++)
        {
            // The range shrinks by one per pick because RpcStartGame removes each chosen player
            // from the list before using the next index; with 5 players and 2 impostors the first
            // index is from 0 to 4 and the second from 0 to 3.
            impostorIDs[i] = UnityEngine.Random.Range(0, Players.Length - i);

        }

        GameRunningGameManager = true;
        ServerManager.GameRunningServer = true;
        GameManagerOpenDoors();
        RpcStartGame(impostorIDs);
        SetTasks();
    }
    [ClientRpc] //Executed on every connected player.
    private void RpcStartGame(int[] impoIDs)
    {
        for (int i = 0; i < Players.Length; i++)
        {
            GameObject _player = Players[i];
            Respawn();
            _player.GetComponent<InputManager>().gameIsRunning = true;
            _player.GetComponent<PlayerSetup>().StartCmdSetName();
        }
        // Every player starts as a crewmate; the chosen impostors are then moved out one by one.
        crewmates = new List<GameObject>(0);
        for (int i = 0; i < Players.Length; i++)
        {
            crewmates.Add(Players[i]);
        }

        impostors = new List<GameObject>(impostorsCount);
        
        for (int i = 0; i < impostorsCount; i++)
        {
            if (impoIDs[i] > crewmates.Count - 1)
            {
                impoIDs[i] -= impoIDs.Length - (crewmates.Count - 1);
            }
            // Removing the picked entry shifts later entries down, matching the smaller range the
            // next index was drawn from.
            impostors.Add(crewmates[impoIDs[i]]);
            crewmates.RemoveAt(impoIDs[i]);
        }
        foreach (GameObject impostor in impostors)
        {
            impostor.GetComponent<Role>().ImpostorActivate();
        }
        foreach (GameObject crewmate in crewmates)
        {
            crewmate.GetComponent<Role>().infoText = ("There are " + impostorsCount + " Impostors among us!");
            crewmate.GetComponent<Role>().CrewmateActivate();
        }
        
        meetingObject.GetComponent<Meeting>().SetPlayers(Players); //Sets all players to meeting's component to activate them for (maybe) meeting later.

        TotalCrewmates = crewmates.ToArray();

        TotalImpostors = impostors.ToArray();
        
        // The progress bar gets the registry's count, not the tagged Players array's length.
        progressBar.players = players.Count;
        
        // Set on each client too, so their Update stops reassigning Players and the master player.
        GameRunningGameManager = true;
    }

    /// <summary>
    /// Teleports all players to spawn points.
    /// </summary>
    public void Respawn()
    {
        // Player i goes to spawnPoints[i], so there must be at least as many spawn points as
        // players; the CharacterController is disabled first so it does not override the direct
        // position change.
        for (int i = 0; i < Players.Length; i++)
        {
            GameObject _player = Players[i];
            _player.GetComponent<CharacterController>().enabled = false;
            _player.transform.position = spawnPoints[i].transform.position;
            _player.GetComponent<PlayerController>().DisableCollision();
        }
    }

    private void SetTasks()
    {
        // Caps the requested count so no more tasks are picked than exist.
        if (tasks > AllTasks.Length)
        {
            tasks = AllTasks.Length;
        }
        
        int[] _taskIndexes = new int[tasks];
        for (int i = 0; i < tasks; i++)
        {
            // Random picks may repeat; the loop below separates them.
            _taskIndexes[i] = Random.Range(0, AllTasks.Length);
        }

        for (int i = 0; i < _taskIndexes.Length; i++)
        {
            // A repeated index is stepped up by one until it is unique, wrapping to 0 when it
            // equals tasks; with tasks 3, [2, 2, 4] becomes [3, 2, 4].
            while (_taskIndexes.Count(y => y == _taskIndexes[i]) > 1)
            {
                if (_taskIndexes[i] == tasks)
                {
                    _taskIndexes[i] = 0;
                }
                else
                {
                    _taskIndexes[i]++;
                }
            }
        }

        Task[] tasksTemp = new Task[_taskIndexes.Length];

        for (int i = 0; i < _taskIndexes.Length; i++)
        {
            tasksTemp[i] = AllTasks[_taskIndexes[i]];
        }
        // The progress bar's total is the number of distinct tasks picked.
        progressBar.totalTasks = tasksTemp.Length;
        UpdateTasks(tasksTemp);
    }

    [ClientRpc] //Called on all players so they can have same task
    private void UpdateTasks(Task[] tasks)
    {
        activeTasks = new Task[tasks.Length];
        for (int i = 0; i < tasks.Length; i++)
        {
            activeTasks[i] = tasks[i];
            activeTasks[i].ActivateTask();
        }
        ActivePlayer.GetComponent<TaskPlayer>().SetTasksPlayer(activeTasks);
    }

    /// <summary>
    /// Is called when players vote in meeting.
    /// </summary>
    public void VoteOut()
    {
        int _skipCount = playersThatSkippedGameManager.Count;
        int _highest = 0; 
        bool _equal = false;
        // Vote counts follow Players order, so the index of the highest count maps back to the
        // player to eject.
        int[] _votesCount = new int[Players.Length];
        for (int i = 0; i < Players.Length; i++)
        {
            _votesCount[i] = votedForPlayerGameManager.Count(y => y == Players[i]);
        }

        // A count equal to the current highest marks a tie, and a higher count takes the lead and
        // clears it; votes of [2, 1, 2] end tied, so nobody is ejected.
        for (int i = 0; i < Players.Length; i++)
        {
            if (_votesCount[i] == _highest)
            {
                _equal = true;
            }
            else if (_votesCount[i] > _highest)
            {
                _highest = _votesCount[i];
                playerToEject = Players[i];
                _equal = false;
            }
        }

        // Skips beat or match the top vote: with 3 votes for one player and 3 skips, nobody is
        // ejected.
        if (playersThatSkippedGameManager.Count > _highest)
        {
            playerToEject = null;
        }
        else if (_equal)
        {
            playerToEject = null;
        }
        else if(playersThatSkippedGameManager.Count == _highest)
        {
            _equal = true;
            playerToEject = null;
        }

        // With no votes at all, nobody is ejected.
        if (_highest <= 0)
        {
            playerToEject = null;
        }

        // Counted: the next meeting starts with no votes.
        votedForPlayerGameManager.Clear();
        playersThatSkippedGameManager.Clear();

        if (playerToEject != null)
        {
            playerToEject.GetComponent<PlayerManager>().OnPlayerKilled(playerToEject);
        }

        // An ejected player leaves its team list, so the win checks below see the new counts.
        if (crewmates.Contains(playerToEject))
        {
            crewmates.Remove(playerToEject);
        }
        else if (impostors.Contains(playerToEject))
        {
            impostors.Remove(playerToEject);
        }

        // Impostors win once they match or outnumber crewmates, and crewmates win when no impostor
        // is left; both checks run and each freezes time.
        if (impostors.Count >= crewmates.Count) 
        {
            ActivePlayer.GetComponent<Role>().WinImpostors(TotalImpostors);
            Time.timeScale = 0;
        }
        if (impostors.Count == 0)
        {
            ActivePlayer.GetComponent<Role>().WinCrewmates(TotalCrewmates);
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Is called when player sabotages doors in cafeteria (Just for showing how system works, can be done in all rooms).
    /// </summary>
    public static void GameManagerOpenDoors()
    {
        foreach (var doorScript in doorScriptsCaferteria)
        {
            doorScript.OpenDoor();
        }
    }

    public static void GameManagerCloseDoors()
    {
        foreach (var doorScript in doorScriptsCaferteria)
        {
            doorScript.CloseDoor();
        }
    }

    public void GameManagerSabotageDoorsCafeteria()
    {
        StartCoroutine(SabotageDoorsCafeteria());
    }

    /// <summary>
    /// Closes the doors, waits waitTime seconds of scaled time (7 by default) and reopens them, so
    /// a time scale of 0 holds the doors closed.
    /// </summary>
    IEnumerator SabotageDoorsCafeteria()
    {
        GameManagerCloseDoors();
        yield return new WaitForSeconds(waitTime);
        GameManagerOpenDoors();
    }
}
