using System;
using System.Globalization;
using System.Text;

/// <summary>
/// One frame of the serial line: KIND,address,serial,firmware,value,...,CC* where CC is the checksum (README).
/// </summary>
public sealed class Frame
{
    public string kind;
    public byte address;    // device address
    public string serial;   // device serial number
    public string firmware; // device firmware
    public string[] values;
    private string body;
    private string checksum;

    /// <summary>
    /// Reads the text of one frame without its '*'; null when it is no frame.
    /// </summary>
    public static Frame Parse(string text)
    {
        text = text.Trim();
        int last = text.LastIndexOf(',');
        string[] fields = text.Split(',');
        byte address;
        if (fields.Length < 5 || !byte.TryParse(fields[1], out address))
        {
            return null;
        }
        Frame frame = new Frame();
        frame.kind = fields[0];
        frame.address = address;
        frame.serial = fields[2];
        frame.firmware = fields[3];
        frame.values = new string[fields.Length - 5];
        Array.Copy(fields, 4, frame.values, 0, frame.values.Length);
        frame.body = text.Substring(0, last);
        frame.checksum = text.Substring(last + 1);
        return frame;
    }

    /// <summary>
    /// The frame text for kind, device fields and values, checksum and '*' included.
    /// </summary>
    public static string Format(string kind, byte address, string serial, string firmware, params object[] values)
    {
        StringBuilder body = new StringBuilder(kind + "," + address + "," + serial + "," + firmware);
        foreach (object value in values)
        {
            body.Append(",").Append(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        return body + "," + Checksum(body.ToString()) + "*";
    }

    private static string Checksum(string body)
    {
        int sum = 0;
        foreach (char c in body)
        {
            sum += c;
        }
        return (sum & 0xff).ToString("X2");
    }

    /// <summary>
    /// True when the checksum fits the frame.
    /// </summary>
    public bool ChecksumMatches()
    {
        return string.Equals(checksum, Checksum(body), StringComparison.OrdinalIgnoreCase);
    }
}
