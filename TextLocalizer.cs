using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads an INI text file ([Section], key=value). A missing file gives an empty reader.
/// </summary>
public sealed class TextLocalizer
{
    private Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public TextLocalizer(string file)
    {
        if (!File.Exists(file))
        {
            return;
        }
        string section = string.Empty;
        foreach (string raw in File.ReadAllLines(file))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                section = line.Substring(1, line.Length - 2).Trim();
                // A section is kept as its own entry with an empty key, so that it can be found.
                values[section + "|"] = string.Empty;
            }
            else if (eq > 0 && !line.StartsWith(";"))
            {
                values[section + "|" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
        }
    }

    /// <summary>
    /// The value of key.name in the section, else the value of key, else name itself (callers pass
    /// a language code, a leaf name or a default as name).
    /// </summary>
    public string GetString(string section, string key, string name)
    {
        string value;
        if (values.TryGetValue(section + "|" + key + "." + name, out value) || values.TryGetValue(section + "|" + key, out value))
        {
            return value;
        }
        return name;
    }
}
