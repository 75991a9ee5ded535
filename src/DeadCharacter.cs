/*
 * Plays the death particle effect on start, then after three real-time seconds removes the
 * Rigidbody and CapsuleCollider from the body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeadCharacter : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem ps;

    void Start()
    {
        ps.Play();
        StartCoroutine(DeactivatePhysics());
    }

    IEnumerator DeactivatePhysics()
    {
        yield return new WaitForSecondsRealtime(3);
        Destroy(GetComponent<Rigidbody>());
        Destroy(GetComponent<CapsuleCollider>());
    }
}
