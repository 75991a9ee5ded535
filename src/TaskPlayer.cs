/*
 * Lets the local player run tasks: each frame a ray from the camera selects whatever lies within
 * TaskDistance, and E starts the shredder or another ITasksInterface task on it. E or escape while
 * looking at it ends the shredder, and escape ends other tasks. While a task runs, movement and
 * mouse-look components are off, and a valve task turns with horizontal mouse motion. EndTask is
 * the common exit: it ends the task object, credits successful parts through GameManager, recolors
 * that task's entry and has PlayerManager increase progress once a task is complete. Start must
 * run before SetTasksPlayer, which needs the GameManager and task panel it looks up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskPlayer : MonoBehaviour
{
    GameManager GameManager;

    [SerializeField] DebugCharacterController debugController;
    [SerializeField] PlayerController playerController;
    [SerializeField] MouseLook mouseLook;

    RaycastHit hitObject;
    public GameObject camera;
    public float TaskDistance { get; private set; }
    public GameObject SelectedObject { get; private set;}

    [Header("Tasks")]
    [SerializeField] bool valveTaskActive;
    public bool valveTaskFinished;
    bool shredderRunning;

    bool taskActive;
    GameObject taskObject;
    GameObject shredder;
    [Header("Tags")]
    [SerializeField] string shredderTag = "Shredder";

    Valve valve;

    [SerializeField] GameObject textPrefab;
    [SerializeField] GameObject taskPanel;
    Dictionary<string, Text> taskTexts = new Dictionary<string, Text>();
    [SerializeField] Color partiallyFinishedColor;
    [SerializeField] Color finishedColor;

    void Start()
    {
        TaskDistance = 3f;
        // These lookups need objects named GameManager and UI with a Progress/Canvas/Panel child
        // chain, and they replace any task panel set in the inspector.
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        taskPanel = GameObject.Find("UI").transform.Find("Progress").Find("Canvas").Find("Panel").gameObject;
        valveTaskFinished = false;
    }
    void Update()
    {
        // Only what lies within TaskDistance can be selected.
        if (Physics.Raycast(camera.transform.position, camera.transform.forward, out hitObject, TaskDistance))
        {
            SelectedObject = hitObject.transform.gameObject;
        }
        else
        {
            SelectedObject = null;
        }

        // --------- Shredder ---------
        if (!shredderRunning && Input.GetKeyDown("e") && SelectedObject != null && SelectedObject.CompareTag(shredderTag))
        {
            StartShredder();
            // Returning keeps the same E press from also reaching StartTask below.
            return;
        }
        if (shredderRunning && (Input.GetKeyDown("e") || Input.GetKeyDown("escape")) && SelectedObject != null && SelectedObject.CompareTag(shredderTag))
        {
            EndTask(false, "ShredderBooks");
        }
        // ----------------------------
        if (!taskActive && Input.GetKeyDown("e"))
        {
            StartTask();
        }
        else if (taskActive && Input.GetKeyDown("escape"))
        {
            EndTask(false, null);
        }

        if (valveTaskActive)
        {
            // Dividing by 3 makes the valve turn by a third of the mouse delta.
            valve.RotateValve(Input.GetAxis("Mouse X") / 3f);
        }
    }

    void StartShredder()
    {
        // if the other player has done it already then return
        if(SelectedObject.GetComponent<Shredder>().Finished)
        {
            return;
        }
        shredderRunning = true;
        SelectedObject.GetComponent<Shredder>().StartTask(this);
        // Kept so EndTask can end the shredder when no other task object is stored.
        shredder = SelectedObject.gameObject;
    }

    private void StartTask()
    {
        // Shredders are excluded here because they start only through StartShredder.
        if (SelectedObject == null || !(SelectedObject.GetComponent<ITasksInterface>() is ITasksInterface task) || SelectedObject.CompareTag(shredderTag))
            return;

        // prevent the local player from starting the same task twice
        if (task.Finished || task.Active)
            return;

        task.StartTask(this);
        taskActive = true;
        taskObject = SelectedObject.gameObject;

        if (taskObject.CompareTag("ValveTask"))
        {
            valve = taskObject.GetComponent<Valve>();
            valveTaskActive = true;
        }

        if (debugController != null)
            debugController.enabled = false;
        if (playerController != null)
            playerController.enabled = false;
        if (mouseLook != null)
            mouseLook.enabled = false;
    }

    public void EndTask(bool successful, string name)
    {
        taskActive = false;
        if (taskObject != null)
        {
            // A regular task takes priority over the shredder; with neither stored, only
            // taskActive is cleared and controls stay as they were.
            taskObject.GetComponent<ITasksInterface>().EndTask();
            taskObject = null;
        }
        else if (shredder != null)
        {
            shredder.GetComponent<ITasksInterface>().EndTask();
        }
        else { return; }

        if (successful)
        {
            var task = GameManager.GetTask(name);
            // Each success adds one finished part, and CheckIfFinished decides whether the task is
            // now partly or completely done; name must be a key added by SetTasksPlayer.
            task.FinishedParts++;
            task.CheckIfFinished();
            if (task.CompletelyFinished)
            {
                taskTexts[name].color = finishedColor;
                IncreaseProgress();
            }
            else if (task.PartiallyFinished)
            {
                taskTexts[name].color = partiallyFinishedColor;
            }
        }

        if(name == "ShredderBooks")
        {
            shredderRunning = false;
        }

        valve = null;
        valveTaskActive = false;
        if (debugController != null)
            debugController.enabled = true;
        if (playerController != null)
            playerController.enabled = true;
        if (mouseLook != null)
            mouseLook.enabled = true;
    }

    public void SetTasksPlayer(Task[] _tasks)
    {
        for (int i = 0; i < _tasks.Length; i++)
        {
            var text = Instantiate(textPrefab.GetComponent<Text>(), taskPanel.transform);
            text.text = GameManager.GetTaskName(_tasks[i].TaskName);
            // Dictionary.Add throws on a repeated TaskName, so each task name may appear only
            // once.
            taskTexts.Add(_tasks[i].TaskName, text);
        }
    }

    private void IncreaseProgress()
    {
        // Needs a PlayerManager on this object.
        GetComponent<PlayerManager>().CmdIncreaseProgress();
    }
}
