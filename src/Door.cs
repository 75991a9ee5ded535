using Mirror;
using UnityEngine;

/// <summary>
/// Door component is used to open/close doors when called (i.e. Sabotage, enter user name, etc.).
/// </summary>
public class Door : NetworkBehaviour
{
    private GameManager GameManager;

    private Vector3 startPos;
    public bool isSabotaged;
    [SerializeField] private Collider collision;

    private void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Captured once here; CloseDoor returns to this position and OpenDoor keeps its x and z.
        startPos = transform.position;
    }

    /// <summary>
    /// Mostly called on sabotage.
    /// </summary>
    public void OpenDoor() //Called on every player connected
    {
        // Raises the door to a fixed height of 3 and turns off its collider so players can pass.
        transform.position = new Vector3(startPos.x, 3, startPos.z);
        collision.enabled = false;
    }
    
    /// <summary>
    /// Called when sabotage is over to reset doors.
    /// </summary>
    public void CloseDoor() //Called on every player connected
    {
        transform.position = startPos;
        collision.enabled = true;
    }
}
