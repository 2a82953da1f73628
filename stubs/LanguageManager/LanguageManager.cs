// Stand-in for the localisation plug-in's LanguageManager (global namespace): translates keys with
// the strings table Resources/Strings.json ({ "KEY": "English text", ... }); a key not in the
// table comes back unchanged. The font is a blank placeholder from Resources.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class LanguageManager
{
    public static readonly LanguageManager instance = new LanguageManager();

    private Dictionary<string, string> table;
    private Font font;

    public string translate(string key)
    {
        if (table == null)
        {
            TextAsset asset = Resources.Load<TextAsset>("Strings");
            table = asset != null ? JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
        }
        string text;
        return key != null && table.TryGetValue(key, out text) ? text : key;
    }

    public Font getLanguageFont()
    {
        if (font == null) font = Resources.Load<Font>("Fonts/English");
        return font;
    }
}
