/*
 * For the local player only, casts a ray straight ahead each frame and sets the hit object's
 * Outline width to 5. The last tracked outline is set back to 0 when the ray hits nothing or
 * reaches another object that has an Outline.
 */
using UnityEngine;
using Mirror;


public class Hightlight : NetworkBehaviour
{
    public GameObject selectedObject;
    private RaycastHit hitObject;

    [SerializeField]
    private Outline outline;

    void Update()
    {
        if (!isLocalPlayer)
            return;

        // The ray has no length limit or layer mask, so the first collider in front is selected.
        if (Physics.Raycast(transform.position, transform.forward, out hitObject))
        {
            selectedObject = hitObject.transform.gameObject;
        }
        else
        { 
            selectedObject = null;
        }

        if (selectedObject == null)
        {
            if (outline != null)
            {
                outline.OutlineWidth = 0f;
                outline = null;
            }
            return;
        }

        if (selectedObject.GetComponent<Outline>() != null)
        {
            // The last outline is reset before another takes its place.
            if (outline != null)
            {
                outline.OutlineWidth = 0f;
            }
            outline = selectedObject.GetComponent<Outline>();
        }

        if (outline == null)
            return;

        if (outline == selectedObject.GetComponent<Outline>())
        {
            outline.OutlineWidth = 5f;
        }
        else
        {
            outline.OutlineWidth = 0f;
        }
    }
}
