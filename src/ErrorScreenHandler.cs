using UnityEngine;
using System;

/// <summary>Shows a failed call's message; its retry button hides it and runs the call again.</summary>
public class ErrorScreenHandler : MonoBehaviour
{
    public AnimateTweenUsingPositionArray screen;
    public TextMesh messageText;
    Action retry;

    public void ShowErrorScreen(string message, Action onRetry)
    {
        messageText.text = message;
        retry = onRetry;
        screen.MoveToPostion(0);
    }

    void OnRetry()
    {
        screen.MoveToPostion(1);
        retry();
    }
}
