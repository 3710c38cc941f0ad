using System.IO.Ports;

/// <summary>
/// A serial port and the device found on it.
/// </summary>
public sealed class PortSession
{
    public SerialPort Port = new SerialPort();  // the port
    public bool DeviceFound;                    // a device was found on the port
    public string SerialNumber = string.Empty;  // the device's serial number
    public string Firmware = string.Empty;      // the device's firmware
    public byte Address;                        // device address from its configuration text, 0 for any

    /// <summary>
    /// True for a frame from the configured device address, or from any while none is configured.
    /// </summary>
    public bool Accepts(byte address)
    {
        return Address == 0 || address == Address;
    }

    public void SetDevice(string serial, string firmware)
    {
        SerialNumber = serial;
        Firmware = firmware;
    }

    public void Configure(int baudRate, byte dataBits, Parity parity, Handshake handshake, StopBits stopBits)
    {
        Port.BaudRate = baudRate;
        Port.DataBits = dataBits;
        Port.Parity = parity;
        Port.Handshake = handshake;
        Port.StopBits = stopBits;
    }
}
