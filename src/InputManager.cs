/*
 * Reads keyboard and mouse input for the local player each frame and passes it to the player's
 * other components. Start caches those components, plus the chat field and GameManager found by
 * scene path, and logs an error for any that is missing. Update is a chain of early returns: Enter
 * sends chat first, a chat pause stops looking and everything after it, and an open map stops
 * everything from game control on. Death then stops game control, and the game must be running
 * before the meeting, kill and report keys act. pausedForChat, isDead and gameIsRunning are public
 * flags that this class only reads.
 */
using Mirror;
using UnityEngine;
using TMPro;

[RequireComponent(typeof(PlayerController))]
[RequireComponent(typeof(Role))]
[RequireComponent(typeof(Report))]
[RequireComponent(typeof(TaskPlayer))]
[RequireComponent(typeof(PlayerManager))]
[RequireComponent(typeof(EmergencyMeeting))]
public class InputManager : NetworkBehaviour
{
    private PlayerController playerController;
    private PlayerManager PlayerManager;
    private Role role;
    private Report report;
    private TaskPlayer taskPlayer;
    private MouseLook mouseLook;
    private ShowGame showGame;

    private EmergencyMeeting emergencyMeeting;

    private TMP_InputField chatInput;

    [SerializeField]
    private string doorTag = "Door";

    private GameManager GameManager;

    private bool locallyPaused;
    public bool pausedForChat;
    public bool isDead;

    public bool gameIsRunning;

    private void Start()
    {
        playerController = gameObject.GetComponent<PlayerController>();

        role = gameObject.GetComponent<Role>();
        taskPlayer = gameObject.GetComponent<TaskPlayer>();
        report = gameObject.GetComponent<Report>();
        showGame = gameObject.GetComponent<ShowGame>();
        // Walks the fixed hierarchy UI/Meeting/Canvas/_Chat/ChatInput, so renaming or moving any
        // of these makes a lookup return null and this line throw.
        chatInput = GameObject.Find("UI").transform.Find("Meeting").transform.Find("Canvas").transform.Find("_Chat").transform.Find("ChatInput").GetComponent<TMP_InputField>();

        mouseLook = gameObject.transform.Find("Camera").GetComponent<MouseLook>();

        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        PlayerManager = gameObject.GetComponent<PlayerManager>();

        emergencyMeeting = GetComponent<EmergencyMeeting>();

        if (playerController == null)
        {
            Debug.LogError("InputManager: There is no PlayerController on this GameObject!");
        }
        if (role == null)
        {
            Debug.LogError("InputManager: There is no Role script on this GameObject!");
        }
        if (taskPlayer == null)
        {
            Debug.LogError("InputManager: There is no TaskPlayer script on this GameObject!");
        }
        if (report == null)
        {
            Debug.LogError("InputManager: There is no Report script on this GameObject!");
        }
        if (mouseLook == null)
        {
            Debug.LogError("InputManager: There is no MouseLook script on this GameObject's Camera!");
        }
        if (showGame == null)
        {
            Debug.LogError("InputManager: There is no ShowGame script on this GameObject!");
        }
        if (emergencyMeeting == null)
        {
            Debug.LogError("InputManager: There is no EmergencyMeeting script on this GamObject!");
        }
        if (GameManager == null)
        {
            Debug.LogError("InputManager: There is no GameManager in this scene!");
        }
    }

    void Update()
    {
        if (!isLocalPlayer)
            return;

        if (Input.GetKeyDown("return"))
        {
            string str = chatInput.text;
            // An empty field ends the whole Update for this frame, so no movement or other key is
            // read on that frame.
            if (str == "" || str == null)
            {
                return;
            }
            // The sender's object name is put in front, so the text "hi" from an object named
            // Player1 is sent as "Player1: hi". The field is cleared only after the command is
            // sent.
            str = transform.name + ": " + str;
            PlayerManager.CmdSendMessageToChat(str);
            chatInput.text = "";
        }

        // Looking is switched off while chatting so that mouse movement does not turn the view.
        // The check runs every frame, so clearing pausedForChat turns looking back on.
        if (pausedForChat)
        {
            transform.Find("Camera").GetComponent<MouseLook>().enabled = false;
        }
        else
        {
            transform.Find("Camera").GetComponent<MouseLook>().enabled = true;
        }

        // While chatting, typed letters must not reach movement, the map keys or the interaction
        // keys below.
        if (pausedForChat)
           return;

        #region Movement

        // Raw axes are rounded to -1, 0 or 1 for movement, while the smoothed axes drive the
        // animator so blend values ease in and out.
        playerController.x = Mathf.Round(Input.GetAxisRaw("Horizontal"));
        playerController.z = Mathf.Round(Input.GetAxisRaw("Vertical"));

        playerController.xAnimator = Input.GetAxis("Horizontal");
        playerController.zAnimator = Input.GetAxis("Vertical");

        // Space opens the map when neither map is open and closes it when the sabotage map is not
        // open. While the sabotage map is open, Space does nothing.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (!showGame.mapOpen && !showGame.sabotageMapOpen)
            {
                showGame.OpenMap();
                locallyPaused = true;
            }
            else if (!showGame.sabotageMapOpen)
            {
                showGame.CloseMap();
                locallyPaused = false;
            }
        }

        // Tab opens the sabotage map only for an impostor with no map open. Otherwise, as long as
        // the regular map is closed, it closes the sabotage map and locks and hides the cursor
        // again.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // If the input was by an impostor
            if (!showGame.sabotageMapOpen && !showGame.mapOpen && role.isImpostor)
            {
                showGame.OpenSabotageMap();
                locallyPaused = true;

                // Unlock cursor
                Cursor.lockState = CursorLockMode.Confined;
                Cursor.visible = true;
            }
            // If the regular map is not open
            else if (!showGame.mapOpen)
            {
                showGame.CloseSabotageMap();
                locallyPaused = false;

                // Lock cursor
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }

        // locallyPaused is set only by the map keys above, so any map opened here blocks
        // everything below.
        if (locallyPaused)
            return;
        #endregion

        // Movement and map input above are still read for a dead player, but nothing below is.
        if (isDead)
            return;

        #region Game Control 
        // Backspace asks PlayerController to start the game, which acts only for the master player
        // and only once.
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            playerController.StartGame();
        }

        // The meeting, kill and report keys need gameIsRunning to be true.
        if (!gameIsRunning)
            return;
        #endregion

        #region Interaction

        if(Input.GetKeyDown("e"))
        {
            emergencyMeeting.CallEmergencyMeeting();
        }

        if (Input.GetKeyDown("q"))
        {
            role.Kill();
        }

        if (Input.GetKeyDown("r"))
        {
            report.ReportBody();
        }

        #endregion
    }
}
