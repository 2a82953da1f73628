// Stand-in for the publisher SDK's remote configuration (used by SJ and Percent.CrossPromotion):
// read from the optional JSON file named by the environment variable GAME_SDK_SETTINGS, re-read on
// every question so a changed file takes effect at once. Format (every key optional):
//   {
//     "flags":     { "all": 1, "add": 2, "royalblade_diamond_3000": 1 },   // SJ.getFlag(name); absent: 0
//     "showAds":   true,                                                     // SJ.isShowADS(any slot); absent: true
//     "extraData": { "how": 1, "facebook": "https://..." }                  // CrossPromotion.ExtraData; absent: null
//   }
using System;
using System.IO;
using System.Text.Json;

internal static class SdkSettings
{
    private static JsonElement? Get(string key)
    {
        string path = Environment.GetEnvironmentVariable("GAME_SDK_SETTINGS");
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
            JsonElement e;
            return doc.RootElement.TryGetProperty(key, out e) ? e.Clone() : (JsonElement?)null;
        }
    }

    public static int Flag(string name)
    {
        JsonElement? flags = Get("flags");
        JsonElement e;
        return flags.HasValue && flags.Value.TryGetProperty(name, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : 0;
    }

    public static bool ShowAds()
    {
        JsonElement? e = Get("showAds");
        return !e.HasValue || e.Value.ValueKind != JsonValueKind.False;
    }

    /// The "extraData" object as JSON text, or null when there is none.
    public static string ExtraData()
    {
        JsonElement? e = Get("extraData");
        return e.HasValue && e.Value.ValueKind == JsonValueKind.Object ? e.Value.GetRawText() : null;
    }
}
