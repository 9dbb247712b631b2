using System.Collections;
using UnityEngine;

/// <summary>
/// Sends a method on a target a value each frame, going from one value to another over a time.
/// </summary>
public class TweenManager
{
    /// <summary>
    /// The target needs a MonoBehaviour to run the tween; the last value sent is exactly to.
    /// </summary>
    public void ValueTo(GameObject target, float from, float to, float time, string method)
    {
        target.GetComponent<MonoBehaviour>().StartCoroutine(Tween(target, from, to, time, method));
    }

    IEnumerator Tween(GameObject target, float from, float to, float time, string method)
    {
        for (float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
        {
            target.SendMessage(method, Mathf.Lerp(from, to, elapsed / time));
            yield return null;
        }
        target.SendMessage(method, to);
    }
}
