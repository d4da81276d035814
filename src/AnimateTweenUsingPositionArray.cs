using UnityEngine;
using System.Collections;

/// <summary>
/// Moves its object between the positions set in the scene, e.g. a screen on (0) and off (1).
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public Vector3[] Positions;

    public void MoveToPostion(int index)
    {
        MoveToPostion(index, false, 0);
    }

    public void MoveToPostion(int index, bool useCurve, float delay)
    {
        StartCoroutine(Move(index, delay));
    }

    IEnumerator Move(int index, float delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        transform.localPosition = Positions[index];
    }
}
