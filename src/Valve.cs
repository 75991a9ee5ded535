/*
 * Runs a valve task: Awake sets the dial needle to a random start, and RotateValve turns the valve
 * and turns the needle by a thirteenth of that amount. LateUpdate finishes the task once the
 * needle is in range.
 */
using UnityEngine;
using Mirror;

public class Valve : MonoBehaviour, ITasksInterface
{
    [SerializeField]
    Transform dialNeedle;

    TaskPlayer taskPlayer;

    public bool Active { get; set; }
    public bool Finished { get; set; }

    private void Awake()
    {
        if (Random.Range(0, 2) == 0)
        {
            Vector3 rot1 = new Vector3(0, 0, Random.Range(-95f, -55f));
            dialNeedle.rotation = Quaternion.Euler(rot1);
        }
        else
        {
            Vector3 rot2 = new Vector3(0, 0, Random.Range(74f, 54f));
            dialNeedle.rotation = Quaternion.Euler(rot2);
        }
    }

    public void StartTask(TaskPlayer _player)
    {
        taskPlayer = _player;
        Active = true;
    }

    public void RotateValve(float _rot)
    {
        this.transform.RotateAround(Vector3.forward, _rot);
        dialNeedle.RotateAround(Vector3.forward, _rot/13);
    }

    private void LateUpdate()
    {
        // rotation.z is a quaternion component, sin(θ/2) for a z-only turn, so the window is about
        // -41° to +18°; both random start ranges (-95° to -55° and 54° to 74°) lie outside it.
        if(dialNeedle.rotation.z > -0.35f & dialNeedle.rotation.z < 0.16f & Finished == false)
        {
            FinishTask();
        }
    }

    public void FinishTask()
    {
        // Before StartTask there is no TaskPlayer, so a needle in range does nothing until then.
        if(taskPlayer == null)
        {
            return;
        }
        taskPlayer.EndTask(true, "AdjustValve");
        Finished = true;
    }

    public void EndTask()
    {
        Active = false;
    }
}
