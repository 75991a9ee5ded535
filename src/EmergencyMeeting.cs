using UnityEngine;

/// <summary>
/// This component is used by normal crewmates to call an emergency meeting, start voting and find impostor.
/// </summary>
[RequireComponent(typeof(InputManager)), RequireComponent(typeof(PlayerManager))]
public class EmergencyMeeting : MonoBehaviour
{
    [SerializeField] private string emergencyButtonTag = "EmergencyButton";
    [SerializeField] private float emergencyDistance = 4f;

    private PlayerManager PlayerManager;

    [SerializeField] private GameObject sel;

    private void Start()
    {
        PlayerManager = GetComponent<PlayerManager>();
    }

    /// <summary>
    /// Is called on animation event.
    /// </summary>
    public void CallEmergencyMeeting() //Called on animation
    {
        // The child named "Camera" is looked up on every call, and the ray runs from it along its
        // forward axis for at most emergencyDistance units; a miss leaves hit.transform null.
        Transform camera = transform.Find("Camera").transform;
        Physics.Raycast(camera.position, camera.forward, out RaycastHit hit, emergencyDistance);
        if (hit.transform != null && hit.transform.gameObject.CompareTag(emergencyButtonTag))
        {
            // Keeps the button that was hit.
            sel = hit.transform.gameObject;
            // The meeting is started before the pause is requested.
            PlayerManager.CmdStartMeeting();
            PlayerManager.CmdPauseForMeeting();
        }
    }
}
