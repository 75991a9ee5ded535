/*
 * Lets a player report a dead body. Each frame it checks for any collider on deadLayer within
 * reportDistance of centerOfPlayer. ReportBody then acts only if that last check passed, asking
 * PlayerManager to start a meeting and then to pause for it.
 */
using UnityEngine;
using Mirror;

public class Report : NetworkBehaviour
{
    GameManager GameManager;
    PlayerManager PlayerManager;

    public float reportDistance = 4f;

    bool nearDeadBody;

    [SerializeField]
    Transform centerOfPlayer;

    [SerializeField]
    LayerMask deadLayer;

    void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        PlayerManager = gameObject.GetComponent<PlayerManager>();
    }

    void Update()
    {
        nearDeadBody = Physics.CheckSphere(centerOfPlayer.position, reportDistance, deadLayer);
    }

    public void ReportBody()
    {
        if(nearDeadBody == true)
        {
            PlayerManager.CmdStartMeeting();

            PlayerManager.CmdPauseForMeeting();
        }
    }
}
