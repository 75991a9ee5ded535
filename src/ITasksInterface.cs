/*
 * Contract for a task: active and finished flags, plus start, end and finish calls.
 */
using UnityEngine;

public interface ITasksInterface
{
    bool Active { get; set; }
    bool Finished { get; set; }

    void StartTask(TaskPlayer _player);
    void EndTask();
    void FinishTask();
}
