using UnityEngine;

/// <summary>The player's look control; screens turn it off while they show.</summary>
public class MouseLook : MonoBehaviour
{
    public bool isMovementDisabled;
}
