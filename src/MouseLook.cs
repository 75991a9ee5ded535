/*
 * Turns mouse movement into first-person look. Vertical motion pitches this camera within plus or
 * minus rotationLimit degrees, horizontal motion turns the Player transform, and destroying the
 * component frees and shows the cursor.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    [SerializeField]
    private float MouseSens = 50f, rotationLimit = 90f;

    [SerializeField]
    private float MouseX, MouseY;

    [SerializeField]
    private Transform Player;

    private float xRotation = 0f;

    void Update()
    {
        MouseX = Input.GetAxis("Mouse X") * MouseSens * Time.deltaTime;
        MouseY = Input.GetAxis("Mouse Y") * MouseSens * Time.deltaTime;

        xRotation -= MouseY;
        // With a limit of 90, pitch stays between -90 and 90, so the view cannot flip over.
        xRotation = Mathf.Clamp(xRotation, -rotationLimit, rotationLimit);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        Player.Rotate(Vector3.up * MouseX);
    }

    private void OnDestroy()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
