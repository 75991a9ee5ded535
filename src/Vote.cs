/*
 * Component that only stores a public reference to a player GameObject.
 */
using UnityEngine;

public class Vote : MonoBehaviour
{
    public GameObject player;
}
