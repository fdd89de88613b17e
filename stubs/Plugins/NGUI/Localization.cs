// Stands in for NGUI 3.x Localization as the project had modified it (Load from JSON text, localized images).
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> strings = new Dictionary<string, string>();

    /// <summary>The language last loaded; English until one is.</summary>
    public static string language { get; private set; } = "English";

    /// <summary>Makes the flat JSON object {key: text} the current language's strings.</summary>
    public static void Load(string language, string jsonText)
    {
        strings = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonText) ?? new Dictionary<string, string>();
        Localization.language = language;
    }

    /// <summary>The text for key in the current language, else the key itself.</summary>
    public static string Get(string key)
    {
        string value;
        return key != null && strings.TryGetValue(key, out value) ? value : key;
    }

    public static string Localize(string key) { return Get(key); }

    /// <summary>The localized picture for key: a blank texture named after the key (no art here).</summary>
    public static Texture LoadLocalizedImage(string key)
    {
        return new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = key };
    }
}
