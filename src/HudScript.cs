/*
 * Only holds the player transform that the scene wires in, with no methods.
 */
using UnityEngine;

public class HudScript : MonoBehaviour
{
    public Transform player;
}
