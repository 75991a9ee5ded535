/*
 * Holds the local player's impostor or crewmate role and drives its UI and the impostor's kill.
 * Start runs on the local copy only: it finds the role canvases, win screens and opening scene by
 * name and hides them. ImpostorActivate or CrewmateActivate then sets the role, shows its canvas
 * and runs InfoText, which pauses the game for a three-second role reveal. While impostor, Update
 * raycasts forward to pick a target, which Kill checks and passes to PlayerManager as a body
 * command. WinImpostors and WinCrewmates pause the game and fill the end screen, showing success
 * when the local role is the winning side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Mirror;

public class Role : NetworkBehaviour
{
    [SerializeField]
    int otherNetIDs = 5;

    GameManager GameManager;
    PlayerManager PlayerManager;

    public bool isImpostor;
    public bool isCrewmate;

    [SerializeField]
    Canvas impostorUI;
    [SerializeField]
    Canvas crewmateUI;

    [Header("GameObject Names")]
    [SerializeField]
    string serverManagerName = "ServerManager";
    [SerializeField]
    string playerTag = "Player";
    [SerializeField]
    string reportButtonName = "Report";
    [SerializeField]
    string useButtonName = "Use";
    [SerializeField]
    string killButtonName = "Kill";
    [SerializeField]
    string openigSceneName = "OpeningScene";
    [SerializeField]
    string impostorTag = "Impostor";
    [SerializeField]
    string ChatObjectName = "Chat";
    //---------

    [SerializeField]
    GameObject selectedObject;

    RaycastHit hitObject;

    public string infoText;

    GameObject openingSceneObject;

    Button killButton;

    [SerializeField]
    Mesh deadMesh;

    GameObject useButton;
    GameObject reportButton;

    public float killDistance = 5f;

    bool canKill = true;

    [SerializeField]
    float killCooldown = 5f;

    GameObject impostorWinUI;
    GameObject crewmateWinUI;

    void Start()
    {
        // Remote copies skip all setup and leave their UI references unset; both activate methods
        // also return early for them.
        if(isLocalPlayer == false)
        {
            return;
        }

        GameObject impostorUIobj = GameObject.Find("ImpostorUI");
        if (impostorUIobj != null)
        {
            impostorUI = impostorUIobj.GetComponent<Canvas>();
        }

        GameObject crewmateUIobj = GameObject.Find("CrewmateUI");
        if (crewmateUIobj != null)
        {
            crewmateUI = crewmateUIobj.GetComponent<Canvas>();
        }

        // The win screens are reached under the UI object with transform.Find, which also finds
        // inactive children, and are then hidden below.
        impostorWinUI = GameObject.Find("UI").transform.Find("ImpostorsWin").gameObject;
        crewmateWinUI = GameObject.Find("UI").transform.Find("CrewmatesWin").gameObject;

        openingSceneObject = GameObject.Find(openigSceneName);
        // Stays hidden until InfoText shows it for the role reveal.
        openingSceneObject.SetActive(false);

        impostorUI.enabled = false;
        crewmateUI.enabled = false;

        impostorWinUI.SetActive(false);
        crewmateWinUI.SetActive(false);

        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        PlayerManager = gameObject.GetComponent<PlayerManager>();
    }

    public void ImpostorActivate()
    {
        // A player already made crewmate can't be turned impostor.
        if(isLocalPlayer == false || isCrewmate == true)
        {
            return;
        }

        killButton = GameObject.Find(killButtonName).GetComponent<Button>();

        gameObject.tag = impostorTag;

        isImpostor = true;
        isCrewmate = false;

        impostorUI.enabled = true;

        useButton = impostorUI.transform.Find(useButtonName).gameObject;
        reportButton = impostorUI.transform.Find(reportButtonName).gameObject;

        useButton.SetActive(false);
        reportButton.SetActive(true);

        StartCoroutine(InfoText());
    }

    void Update()
    {
        CrewmateActions();



        // Any left click switches the cursor from the locked mode set in PlayerSetup to confined.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            Cursor.lockState = CursorLockMode.Confined;
        }

        //impostor
        if (isImpostor == false)
        {
            return;
        }

      
        // The ray starts at the object's pivot and has no length limit; Kill applies the distance
        // limit later.
        if(Physics.Raycast(transform.position, transform.forward, out hitObject))
        {
            this.selectedObject = hitObject.transform.gameObject;
        }
        else
        {
            this.selectedObject = null;
        }
    }

    public void Kill()
    {
        // A kill needs the cooldown to be over, a target looked at, within killDistance and
        // tagged as a player.
        if(canKill == false || selectedObject == null || Vector3.Distance(selectedObject.transform.position, transform.position) > this.killDistance || selectedObject.CompareTag(playerTag) == false)
        {
            return;
        }

        // The cooldown starts before the command is sent, so it runs whatever the server then does
        // with the kill.
        StartCoroutine(KillCooldown());

        // The body pose is the target's Euler angles offset by (26, 3, 90) degrees, e.g. a target
        // at (0, 180, 0) gives (26, 183, 90), placed 0.9 units below the target.
        Vector3 rotation = new Vector3(selectedObject.transform.rotation.eulerAngles.x + 26, selectedObject.transform.rotation.eulerAngles.y +3, selectedObject.transform.rotation.eulerAngles.z + 90);

        Vector3 position = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y - 0.9f, selectedObject.transform.position.z);

        PlayerManager.CmdInstantiateKilledBody(rotation, position, selectedObject.GetComponent<NetworkIdentity>().netId, selectedObject);


    }

    public void CrewmateActivate()
    {
        // Matches ImpostorActivate's guard: an impostor can't be made crewmate.
        if(isLocalPlayer == false || isImpostor == true)
        {
            return;
        }

        isCrewmate = true;
        isImpostor = false;

        crewmateUI.enabled = true;

        StartCoroutine(InfoText());
    }

    void CrewmateActions()
    {
        if(isCrewmate == false)
        {
            return;
        }
    }

    IEnumerator KillCooldown()
    {
        canKill = false;

        // WaitForSeconds follows scaled time, so the cooldown does not advance while
        // Time.timeScale is 0, as during InfoText or a win screen.
        yield return new WaitForSeconds(killCooldown);

        canKill = true;
    }

    IEnumerator InfoText()
    {
        // Scaled time is frozen for the reveal; the waits below use real time so they still end.
        Time.timeScale = 0;

        openingSceneObject.SetActive(true);

        GameObject canvasObject = openingSceneObject.transform.Find("Canvas").gameObject;

        GameObject crewText = canvasObject.transform.Find("CrewText").gameObject;
        GameObject impoText = canvasObject.transform.Find("ImpoText").gameObject;

        // infoText is written into the crewmate panel's CrewInfoImpostors text before either panel
        // is shown.
        if(infoText != null)
        {
            crewText.transform.Find("CrewInfoImpostors").GetComponent<TMP_Text>().SetText(infoText);
        }

        if(isImpostor == true && isCrewmate == false)
        {
            crewText.SetActive(false);
            impoText.SetActive(true);

            yield return new WaitForSecondsRealtime(3f);

            impoText.SetActive(false);

            openingSceneObject.SetActive(false);
        }
        else if(isCrewmate == true && isImpostor == false)
        {
            impoText.SetActive(false);
            crewText.SetActive(true);

            yield return new WaitForSecondsRealtime(3f);

            crewText.SetActive(false);

            openingSceneObject.SetActive(false);
        }

        // Normal speed returns only after the chosen text and the opening scene are hidden.
        Time.timeScale = 1;
    }

    public void WinImpostors(GameObject[] impostors)
    {
        // Time is frozen even when the win screen is missing and the method returns early.
        Time.timeScale = 0;

        if(impostorWinUI == null)
        {
            return;
        }

        Text status = impostorWinUI.transform.Find("Status").GetComponent<Text>();
        Text activeImps = impostorWinUI.transform.Find("Impostors").GetComponent<Text>();

        if(isImpostor == true)
        {
            status.text = "Success";
        }
        else
        {
            status.text = "Defeat";
        }

        // Each name is appended after ", ", e.g. impostors A and B give "All Impostors:\n, A, B".
        activeImps.text = "All Impostors:\n";
        foreach (GameObject impo in impostors)
        {
            activeImps.text = activeImps.text + ", " + impo.transform.name;
        }

        impostorWinUI.SetActive(true);
    }
    public void WinCrewmates(GameObject[] crewmates)
    {
        Time.timeScale = 0;

        if (crewmateWinUI == null)
        {
            return;
        }

        Text status = crewmateWinUI.transform.Find("Status").GetComponent<Text>();

        Text activeCrews = crewmateWinUI.transform.Find("Crewmates").GetComponent<Text>();

        // Success is judged from this client's own role flag, so each client shows its own result.
        if (isCrewmate == true)
        {
            status.text = "Success";
        }
        else
        {
            status.text = "Defeat";
        }

        activeCrews.text = "All Crewmates:\n";
        foreach (GameObject crew in crewmates)
        {
            activeCrews.text = activeCrews.text + ", " + crew.transform.name;
        }

        crewmateWinUI.SetActive(true);
    }
}
