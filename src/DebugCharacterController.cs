/*
 * Debug first-person controller: axis input moves a CharacterController relative to its facing, a
 * constant downward push keeps it down, and the mouse yaws the body while pitching only the
 * camera.
 */
using UnityEngine;

public class DebugCharacterController : MonoBehaviour
{
    [SerializeField] CharacterController controller;
    [SerializeField] float speed;
    [SerializeField] Transform camera;
    float xRotation;
    [SerializeField] float mouseSpeed;
    [SerializeField] int rotationLimit = 90;

    private void Update()
    {
        // moving character
        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");
        // Normalizing keeps diagonal input as fast as straight input.
        Vector3 move = (transform.right * x + transform.forward * z).normalized * Time.deltaTime * speed;
        controller.Move(move);

        // fake gravity
        controller.Move(new Vector3(0f, -10, 0f));

        // mouse movement
        float mouseX = Input.GetAxis("Mouse X") * mouseSpeed * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSpeed * Time.deltaTime;
        xRotation -= mouseY;
        // With the default 90, pitch stays between straight up and straight down.
        xRotation = Mathf.Clamp(xRotation, -rotationLimit, rotationLimit);
        camera.localRotation = Quaternion.Euler(xRotation, 0f, 0);
        transform.Rotate(Vector3.up * mouseX);
    }
}
