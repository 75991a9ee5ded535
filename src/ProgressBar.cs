/*
 * Scales a UI fill horizontally each frame by the share of finished tasks; Start lifts totalTasks
 * and players to at least 1 so the divisor starts nonzero.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    GameObject progressFill;

    public float totalTasks;
    public float finishedTasks;
    public int players;

    void Start()
    {
        if (totalTasks < 1)
        {
            totalTasks = 1;
        }

        if(players < 1)
        {
            players = 1;
        }

    }

    void Update()
    {
        // For example, 6 finished with 4 tasks and 3 players gives 6 / 12 = 0.5, half the fill's
        // width.
        float progress = (finishedTasks) / (totalTasks * players);

        progressFill.GetComponent<RectTransform>().localScale = new Vector3(progress, 1, 1);
    }
}
