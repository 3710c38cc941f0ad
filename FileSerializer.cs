using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Writes a serializable value to a binary file and reads it back.
/// </summary>
public static class FileSerializer<T>
{
    public static T Read(string file)
    {
        using (FileStream stream = File.OpenRead(file))
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }

    public static void Write(T value, string file)
    {
        using (FileStream stream = File.Create(file))
        {
            new BinaryFormatter().Serialize(stream, value);
        }
    }
}
