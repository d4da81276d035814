using UnityEngine;

/// <summary>The main menu; it ignores input while a dialog is over it.</summary>
public class MainMenu : MonoBehaviour
{
    public bool ignoreInput;

    public void SetIgnoreInput(bool ignore)
    {
        ignoreInput = ignore;
    }
}
