/*
 * Typing task: while it is active, each key press reveals the next character of a preset text in a
 * console, and the laptop's own camera replaces the player's for the duration. Double spaces
 * become line breaks, and lines opening with ERR or INF appear whole in one press. After 490
 * characters the task finishes and reports "MineBitcoins" to the TaskPlayer that started it.
 */
using TMPro;
using UnityEngine;

public class LaptopMining : MonoBehaviour, ITasksInterface
{
    [SerializeField] string text;
    [SerializeField] TMP_Text hackerConosole;
    [SerializeField] GameObject camera;

    int currentLetter = 0;

    TaskPlayer player;

    public bool Active { get; set; }
    public bool Finished { get; set; }

    public void StartTask(TaskPlayer _player)
    {
        player = _player;

        Active = true;
        hackerConosole.gameObject.SetActive(true);
        // Restarting resets progress, so a task ended early with escape begins its text again from
        // the first character.
        currentLetter = 0;
        hackerConosole.text = "";

        camera.SetActive(true);
        player.camera.SetActive(false);
        player.camera.GetComponent<AudioListener>().enabled = false;
        camera.GetComponent<AudioListener>().enabled = false;
    }

    private void Update()
    {
        if (Active & Input.anyKeyDown)
        {
            // The text must go on past letter 490 to a plain letter, or indexing runs past the end
            // before the task finishes.
            char c = text[currentLetter];

            if (c == ' ' && text[currentLetter + 1] == ' ')
            {
                hackerConosole.text += '\n';
                currentLetter += 2;
                return;
            }

            // Trace: for "ERR disk  ok", one press appends "ERR disk" and stops with currentLetter
            // on the first of the two spaces, so the next press turns them into a line break.
            if(c == 'E' && text[currentLetter + 1] == 'R' && text[currentLetter + 2] == 'R')
            {
                for (int i = currentLetter; i < text.Length; i++)
                {
                    hackerConosole.text += text[i];
                    currentLetter++;
                    if(text[currentLetter] == ' ' && text[currentLetter + 1] == ' ')
                    {
                        return;
                    }
                }
            }
            if (c == 'I' && text[currentLetter + 1] == 'N' && text[currentLetter + 2] == 'F')
            {
                for (int i = currentLetter; i < text.Length; i++)
                {
                    hackerConosole.text += text[i];
                    currentLetter++;
                    if (text[currentLetter] == ' ' && text[currentLetter + 1] == ' ')
                    {
                        return;
                    }
                }
            }

            hackerConosole.text += text[currentLetter];

            currentLetter++;

            // A whole line or a line break that jumps past 490 finishes the task at the next
            // plain letter.
            if(currentLetter >= 490)
            {
                FinishTask();
            }
        }
    }

    public void FinishTask()
    {
        // EndTask restores the player's camera first; TaskPlayer.EndTask then ends this stored
        // task object again, which only repeats the same resets.
        EndTask();
        player.EndTask(true, "MineBitcoins");
        Finished = true;
    }

    public void EndTask()
    {
        Active = false;
        hackerConosole.gameObject.SetActive(false);

        player.camera.SetActive(true);
        camera.SetActive(false);
        camera.GetComponent<AudioListener>().enabled = false;
        player.camera.GetComponent<AudioListener>().enabled = true;
    }
}
