/*
 * Drives the meeting screen on each client. It fills the player name panels and vote toggles,
 * switches between chat and voting, and forwards this client's vote or skip. Both go through the
 * PlayerManager of the first entry in players whose PlayerController is enabled. votedForPlayer
 * blocks a skip once a vote is cast, and votingOpen records whether voting comes back when chat
 * closes. SetPlayers must run before a vote or skip, and OnMeetingStart pairs GetAllPlayers
 * results with panels and toggles by index.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Meeting : MonoBehaviour
{
    [SerializeField]
    private GameManager GameManager;
    [SerializeField]
    private GameObject[] playerPanels;

    [SerializeField]
    private GameObject[] players;
    [SerializeField]
    private string[] playerNamesMeeting;
    

    [SerializeField]
    private Toggle[] voteOutToggles;

    [SerializeField]
    private GameObject chat;
    private bool chatIsActive;

    [Header("Voting")]
    [SerializeField]
    private Button skipVoting;
    private GameObject votedForPlayer;
    private bool skipped;
    private bool votingOpen;

    void Start()
    {
        // The meeting object hides itself at start, with chat closed and every vote control
        // non-interactable until EnableVoting runs.
        this.gameObject.SetActive(false);
        chat.SetActive(false);
        DisableVoting();
    }

    public void SetPlayers(GameObject[] newPlayers)
    {
        // Copies the entries into a new array, so later changes to the caller's array do not
        // affect this list.
        players = new GameObject[newPlayers.Length];
        for (int i = 0; i < players.Length; i++)
        {
            players[i] = newPlayers[i];
        }
    }

    public void OnMeetingStart()
    {
        Player[] temp = GameManager.GetAllPlayers();
        string[] tempName = new string[temp.Length];
        for (int i = 0; i < tempName.Length; i++)
        {
            tempName[i] = temp[i].transform.name;
        }

        // Panel i, toggle i and player i all refer to the same player, and each toggle's Vote
        // component stores that player for VoteForPlayer.
        for (int i = 0; i < players.Length; i++)
        {
            playerPanels[i].transform.Find("Name").GetComponent<Text>().text = tempName[i];
            voteOutToggles[i].GetComponent<Vote>().player = temp[i].gameObject;
        }

        votedForPlayer = null;
        // Clearing votedForPlayer lets this client skip again in the new meeting, and the toggles
        // are reset to off.
        foreach (Toggle toggle in voteOutToggles)
        {
            toggle.isOn = false;
        }
    }

    /// <summary>
    /// Toggles between chat and voting; while chat is open every vote control is non-interactable,
    /// and closing it opens voting again only if it was open and this player has not voted.
    /// </summary>
    public void OpenChat()
    {
        if (!chatIsActive)
        {
            chat.SetActive(true);
            chatIsActive = true;

            foreach (Toggle toggle in voteOutToggles)
            {
                toggle.interactable = false;
            }
            skipVoting.interactable = false;
        }
        else if (chatIsActive)
        {
            chat.SetActive(false);
            chatIsActive = false;

            if (votingOpen)
            {
                EnableVoting();
            }
        }
    }

    public void SkipVoting()
    {
        // Once a player has been voted for, skipping does nothing.
        if (votedForPlayer != null)
            return;

        DisableVoting();

        skipped = true;
        // Only the first player with an enabled PlayerController sends the command, and the break
        // stops a second send.
        foreach (var item in players)
        {
            if (item.GetComponent<PlayerController>().enabled)
            {
                item.GetComponent<PlayerManager>().CmdSkipVoting();
                break;
            }
        }
        return;
    }

    public void VoteForPlayer(GameObject pressedToggle)
    {
        // Voting is disabled before the Vote check, so a toggle without a Vote component still
        // ends this client's voting without sending anything.
        DisableVoting();

        var returnPlayer = pressedToggle.GetComponent<Vote>();

        if (returnPlayer == null)
            return;

        votedForPlayer = returnPlayer.player;

        foreach (var item in players)
        {
            if (item.GetComponent<PlayerController>().enabled)
            {
                item.GetComponent<PlayerManager>().CmdVoteForPlayer(votedForPlayer);
                break;
            }
        }
        return;
    }

    public void DisableVoting()
    {
        foreach (Toggle toggle in voteOutToggles)
        {
            toggle.interactable = false;
        }
        skipVoting.interactable = false;
        votingOpen = false;
    }

    public void EnableVoting()
    {
        foreach (Toggle toggle in voteOutToggles)
        {
            var obj = toggle.transform.parent.transform.Find("Name").GetComponent<Text>();
            // A toggle whose panel has no name stays non-interactable, so empty slots cannot be
            // voted for; the names come from OnMeetingStart.
            if (obj.text != "")
            {
                toggle.interactable = true;
            }
        }
        skipVoting.interactable = true;
        votingOpen = true;
    }
}
