/*
 * Until GameRunningServer is set, refreshes every frame the objects tagged Player and their
 * transform names, so the arrays hold the latest roster; once it is set, both arrays stay at their
 * last contents.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirror;

public class ServerManager : NetworkBehaviour
{
    GameManager GameManager;

    public float doorWaitTime = 7;

    public GameObject[] PlayersServer;
    public string[] PlayersNamesServer;

    [SerializeField]
    Door[] doorScriptsCaferteria;

    [SerializeField]
    GameObject[] spawnPoints;

    public bool GameRunningServer = false;

    GameObject masterPlayer;


    void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        if(GameRunningServer == true)
        {
            return;
        }

        PlayersServer = GameObject.FindGameObjectsWithTag("Player");
        
        // With no players found, PlayersServer is already empty but the names array keeps its
        // previous contents.
        if(PlayersServer.Length == 0)
        {
            return;
        }

        PlayersNamesServer = new string[PlayersServer.Length];
        for (int i = 0; i < PlayersNamesServer.Length; i++)
        {
            PlayersNamesServer[i] = PlayersServer[i].transform.name;
        }
    }
}
