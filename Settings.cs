using System.IO;
using System.Windows.Forms;

/// <summary>
/// The program's own settings: one INI file, ProgrammingCenter.ini, beside the program.
/// </summary>
public static class Settings
{
    private static TextLocalizer file = new TextLocalizer(Path.Combine(Application.StartupPath, "ProgrammingCenter.ini"));

    public static bool HasSection(string section)
    {
        return file.GetString(section, string.Empty, null) != null;
    }

    /// <summary>
    /// The value of key in section, or an empty string when there is none.
    /// </summary>
    public static string ReadValue(string section, string key)
    {
        return file.GetString(section, key, string.Empty);
    }
}
