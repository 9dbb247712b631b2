using UnityEngine;

public static class GeneralFunctions
{
    /// <summary>
    /// Wraps the text in a rich-text colour tag, as &lt;color=#FF0000&gt;text&lt;/color&gt; for red.
    /// </summary>
    public static string ColoredText(string text, Color color)
    {
        return "<color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + text + "</color>";
    }
}
