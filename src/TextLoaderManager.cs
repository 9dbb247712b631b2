/*
 * Builds the id-to-text dictionary on the first GetText call and reuses it for all later calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts, read once from the id=text lines of Resources/Texts.
/// </summary>
public static class TextLoaderManager
{
    static Dictionary<string, string> texts;

    public static string GetText(string id, bool upper)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            TextAsset file = Resources.Load("Texts") as TextAsset;
            foreach (string line in file.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                // Lines without '=', or starting with it, are skipped, and a repeated id keeps its
                // last text.
                if (split > 0)
                    texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }

        // An id that is absent from the file throws KeyNotFoundException.
        return upper ? texts[id].ToUpper() : texts[id];
    }
}
