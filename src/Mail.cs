/*
 * Mail-reading task: at wake, each of up to four mail slots gets a random entry from parallel
 * name, preview, title and body arrays, and all fields are hidden. Starting the task shows every
 * sender and preview plus the first mail, the Show buttons switch which single mail body is
 * visible, and finishing removes the mail views and reports "ReadMails" to the TaskPlayer.
 */
using TMPro;
using UnityEngine;

public class Mail : MonoBehaviour, ITasksInterface
{
    [SerializeField] TMP_Text[] nameFields;
    [SerializeField] TMP_Text[] shortMessageFields;
    [SerializeField] TMP_Text[] titleFields;
    [SerializeField] TMP_Text[] messageFields;

    [SerializeField] string[] names;
    [SerializeField] string[] shortMessage;
    [SerializeField] string[] title;
    [SerializeField] string[] message;

    TaskPlayer player;

    [SerializeField] GameObject camera;

    public bool Active { get; set; }
    public bool Finished { get; set; }

    private void Awake()
    {
        int[] rand = new int[4];
        // One index per slot is drawn from names.Length alone, so shortMessage, title and message
        // need at least as many entries as names; draws are independent, so two slots can show the
        // same mail.
        for (int i = 0; i < 4; i++)
        {
            rand[i] = Random.Range(0, names.Length);
        }

        // The other field arrays must be at least as long as nameFields, and nameFields can hold
        // at most four, the count of drawn indices.
        for (int i = 0; i < nameFields.Length; i++)
        {
            nameFields[i].text = names[rand[i]];
            shortMessageFields[i].text = shortMessage[rand[i]];
            titleFields[i].text = title[rand[i]];
            messageFields[i].text = message[rand[i]];
        }

        for (int i = 0; i < nameFields.Length; i++)
        {
            nameFields[i].enabled = false;
            shortMessageFields[i].enabled = false;
            titleFields[i].enabled = false;
            messageFields[i].enabled = false;
        }
    }

    #region Buttons
    /// <summary>
    /// Each Show button shows one of the four title and message pairs and hides the other three, so
    /// after a press exactly one mail is open.
    /// </summary>
    public void Show1()
    {
        titleFields[0].enabled = true;
        messageFields[0].enabled = true;

        titleFields[1].enabled = false;
        messageFields[1].enabled = false;

        titleFields[2].enabled = false;
        messageFields[2].enabled = false;

        titleFields[3].enabled = false;
        messageFields[3].enabled = false;
    }

    public void Schow2()
    {
        titleFields[1].enabled = true;
        messageFields[1].enabled = true;

        titleFields[0].enabled = false;
        messageFields[0].enabled = false;

        titleFields[2].enabled = false;
        messageFields[2].enabled = false;

        titleFields[3].enabled = false;
        messageFields[3].enabled = false;
    }

    public void Schow3()
    {
        titleFields[2].enabled = true;
        messageFields[2].enabled = true;

        titleFields[0].enabled = false;
        messageFields[0].enabled = false;

        titleFields[1].enabled = false;
        messageFields[1].enabled = false;

        titleFields[3].enabled = false;
        messageFields[3].enabled = false;
    }

    public void Show4()
    {
        titleFields[3].enabled = true;
        messageFields[3].enabled = true;

        titleFields[0].enabled = false;
        messageFields[0].enabled = false;

        titleFields[1].enabled = false;
        messageFields[1].enabled = false;

        titleFields[2].enabled = false;
        messageFields[2].enabled = false;
    }
    #endregion

    public void StartTask(TaskPlayer _player)
    {
        for (int i = 0; i < nameFields.Length; i++)
        {
            nameFields[i].enabled = true;
            shortMessageFields[i].enabled = true;
        }

        // The first mail opens by default, matching what Show1 would show.
        titleFields[0].enabled = true;
        messageFields[0].enabled = true;

        player = _player;
        camera.SetActive(true);
        player.camera.SetActive(false);
        player.camera.GetComponent<AudioListener>().enabled = false;
        camera.GetComponent<AudioListener>().enabled = false;
    }

    /// <summary>
    /// Hides every field, including whichever mail was open, and hands the view back to the
    /// player's camera.
    /// </summary>
    public void EndTask()
    {
        for (int i = 0; i < nameFields.Length; i++)
        {
            nameFields[i].enabled = false;
            shortMessageFields[i].enabled = false;
            titleFields[i].enabled = false;
            messageFields[i].enabled = false;
        }

        player.camera.SetActive(true);
        camera.SetActive(false);
        camera.GetComponent<AudioListener>().enabled = false;
        player.camera.GetComponent<AudioListener>().enabled = true;
    }

    public void FinishTask()
    {
        for (int i = 0; i < titleFields.Length; i++)
        {
            // Destroy takes effect at the end of the frame, so the EndTask call below can still
            // hide these fields.
            Destroy(titleFields[i].transform.parent.gameObject);
        }
        EndTask();
        player.EndTask(true, "ReadMails");
        Finished = true;
    }
}
