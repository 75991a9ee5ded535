/*
 * Runs a shredding task. StartTask records the TaskPlayer and marks the task active. Any collider
 * entering the trigger is made into a slowly falling trigger object, and each collider leaving is
 * counted and destroyed. Update eases the animator's Blend toward 1 while active and toward 0
 * otherwise, and finishes the task once the count reaches booksToSchredder.
 */
using UnityEngine;

public class Shredder : MonoBehaviour, ITasksInterface
{
    public bool Active { get; set; }
    public bool Finished { get; set; }

    [SerializeField]
    Animator animator;

    public TaskPlayer player;

    int shreddedBooks = 0;

    public int booksToSchredder;

    public void StartTask(TaskPlayer _player)
    {
        player = _player;

        Active = true;
    }

    void OnTriggerEnter(Collider collision)
    {
        Rigidbody book = collision.transform.GetComponent<Rigidbody>();
        collision.gameObject.tag = "NonPortable";
        // With gravity and drag off and a velocity of (0, -1, 0), the object sinks at a constant
        // one unit per second in a fixed pose.
        book.useGravity = false;
        book.drag = 0;
        book.GetComponent<BoxCollider>().isTrigger = true;
        book.gameObject.transform.rotation = Quaternion.Euler(180, -90, 90);
        book.velocity = new Vector3(0, -1, 0);
    }

    void OnTriggerExit(Collider collision)
    {
        shreddedBooks++;
        Destroy(collision.gameObject);
    }

    void Update()
    {
        if(Active == true)
        {
            // Blend steps by 0.05 per frame, so a full swing from 0 to 1 takes 20 frames.
            animator.SetFloat("Blend", Mathf.Clamp(animator.GetFloat("Blend") + 0.05f, 0f, 1f));
        }
        else
        {
            animator.SetFloat("Blend", Mathf.Clamp(animator.GetFloat("Blend") - 0.05f, 0f, 1f));
        }

        // Once the count is reached while the task runs, it finishes, once; books shredded before
        // the start count when it starts. With booksToSchredder at 0 it fires on the first frame it
        // runs.
        if(shreddedBooks >= booksToSchredder & Finished == false & Active == true)
        {
            FinishTask();
        }
    }

    public void FinishTask()
    {
        EndTask();
        Finished = true;
        Debug.Log("Task Finished");
        // Reports the finished task to the player under the name "ShredderBooks".
        player.EndTask(true, "ShredderBooks");
    }

    public void EndTask()
    {
        Active = false;
    }
}
