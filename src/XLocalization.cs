using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key, from the tab-separated table Resources/Localization. A key that the table lacks
/// comes back as it is.
/// </summary>
public static class XLocalization
{
    static Dictionary<string, string> _texts;

    public static string Get(string key)
    {
        if (_texts == null)
        {
            _texts = new Dictionary<string, string>();
            var table = Resources.Load<TextAsset>("Localization");
            foreach (var line in table ? table.text.Split('\n') : new string[0])
            {
                var pair = line.TrimEnd('\r').Split('\t');
                if (pair.Length == 2)
                    _texts[pair[0]] = pair[1];
            }
        }
        string text;
        return _texts.TryGetValue(key, out text) ? text : key;
    }
}
