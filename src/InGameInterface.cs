using UnityEngine;

/// <summary>
/// Raises the static event that shows a message on the in-game interface.
/// </summary>
public class InGameInterface : MonoBehaviour
{
    public delegate void ShowText(string text, float time, bool flag, SoundNames sound);
    public static event ShowText onShowText;
    public static void TriggerShowTextEvent(string text, float time, bool flag, SoundNames sound)
    {
        if (onShowText != null)
            onShowText(text, time, flag, sound);
    }
}
