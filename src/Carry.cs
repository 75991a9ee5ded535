/*
 * Lets the player pick up a portable-tagged object by looking at it within 3 units and pressing Q,
 * then pulls it each frame toward a point 1.5 units past the near clip plane at screen center. Q
 * pressed again drops it, and grabbedObject is the only state kept between frames.
 */
using UnityEngine;

public class Carry : MonoBehaviour
{
    [SerializeField] Transform camera;
    [SerializeField] string protableTag = "Portable";
    GameObject grabbedObject;

    void Update()
    {
        GameObject hitObject;
        RaycastHit hit;
        if(Physics.Raycast(camera.position, camera.forward, out hit, 3))
        {
            hitObject = hit.transform.gameObject;
        }
        else
        {
            hitObject = null;
        }

        if(hitObject == null && grabbedObject == null)
        {
            // With nothing in range and nothing held there is nothing to grab or move; a held
            // object still follows and can be let go.
            return;
        }

        if(Input.GetKeyDown("q") && hitObject != null && hitObject.CompareTag(protableTag) && grabbedObject == null)
        {
            grabbedObject = hitObject;
        }
        else if (Input.GetKeyDown("q") & grabbedObject != null)
        {
            grabbedObject = null;
        }

        if(grabbedObject == null)
        {
            return;
        }

        Vector3 cameraCenter = camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, camera.GetComponent<Camera>().nearClipPlane + 1.5f));

        Rigidbody rb = grabbedObject.GetComponent<Rigidbody>();
        Vector3 objectOrigin = grabbedObject.transform.position;
        // Velocity scales with the offset: 0.5 units away at 0.02 s per frame gives 0.5 × 300 ×
        // 0.02 = 3 units per second, so the object slows as it nears the point.
        Vector3 directionVector = (cameraCenter - objectOrigin) * 300;
        float range = Vector3.Distance(cameraCenter, objectOrigin);

        // Beyond 7 units the object stops but stays held.
        if (range > 7f)
        {
            rb.velocity = Vector3.zero;
            return;
        }
        else
        {
            rb.velocity = directionVector * Time.deltaTime;
        }
    }
}
