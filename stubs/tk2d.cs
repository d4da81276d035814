// Stand-in for 2D Toolkit (tk2d), a Unity plug-in: the sprite type that the result screen's fields name.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
}
