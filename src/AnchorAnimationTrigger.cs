/*
 * Raises the static onAnchorSplash event whenever AnchorTrigger is called; with no subscribers the
 * call does nothing.
 */
using UnityEngine;

public class AnchorAnimationTrigger : MonoBehaviour
{
    public delegate void AnchorSplash();
    public static event AnchorSplash onAnchorSplash;
    public static void TriggerAnchorSplashEvent()
    {
        if (onAnchorSplash != null)
            onAnchorSplash();
    }

    public void AnchorTrigger()
    {
        TriggerAnchorSplashEvent();
    }
}
