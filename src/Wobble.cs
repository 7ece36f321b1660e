using UnityEngine;
using System.Collections;

/// <summary>
/// Rocks the object by 6 degrees every 0.2 s while enabled.
/// </summary>
public class Wobble : MonoBehaviour
{
	bool left = false;
    bool wobble = false;

    void OnEnable()
    {
        StartCoroutine(WobbleObject());
    }

    /// <summary>
    /// Disabling the component does not stop its coroutine on its own, so it is stopped here; a
    /// quick re-enable would otherwise set wobble again and leave two loops running.
    /// </summary>
    void OnDisable()
    {
        wobble = false;
        StopAllCoroutines();
    }

	IEnumerator WobbleObject()
    {
        wobble = true;
        while (wobble)
        {
            if (left)
            {
                gameObject.transform.Rotate(0, 0, 6);
                left = false;
            }
            else
            {
                gameObject.transform.Rotate(0, 0, -6);
                left = true;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// true makes the next step +6.
    /// </summary>
    public void SetIsLeft(bool newBool)
    {
        left = newBool;
    }
}
