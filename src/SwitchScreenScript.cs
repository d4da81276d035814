using UnityEngine;

/// <summary>The loading scene's script: loads the scene that the last screen set as Target.</summary>
public class SwitchScreenScript : MonoBehaviour
{
    public static string Target;

    void Start()
    {
        Application.LoadLevel(Target);
    }
}
