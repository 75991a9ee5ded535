/*
 * Gathers every object tagged Player at start into a public array.
 */
using UnityEngine;

public class DebugObjects : MonoBehaviour
{
    public GameObject[] playerTaggedObjects;

    private void Start()
    {
        playerTaggedObjects = GameObject.FindGameObjectsWithTag("Player");
    }
}
