/// <summary>
/// Recognises the configuration text a device sends instead of frames: "ADR=n".
/// </summary>
public sealed class DeviceProbe
{
    public string Address;  // the device address the text gives

    public bool Recognise(string text)
    {
        int start = text.IndexOf("ADR=");
        if (start < 0)
        {
            return false;
        }
        start += 4;
        int end = start;
        while (end < text.Length && char.IsDigit(text[end]))
        {
            end++;
        }
        Address = text.Substring(start, end - start);
        return true;
    }
}
