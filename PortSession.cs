using System.IO.Ports;

/// <summary>
/// A serial port and the device found on it.
/// </summary>
public sealed class PortSession
{
    public SerialPort bpm = new SerialPort();   // the port
    public bool bpk;                            // a device was found on the port
    public string bpj = string.Empty;           // the device's serial number
    public string bpl = string.Empty;           // the device's firmware
    public byte bph;                            // device address from its configuration text, 0 for any

    /// <summary>
    /// True for a frame from the configured device address, or from any while none is configured.
    /// </summary>
    public bool bpn(byte address)
    {
        return bph == 0 || address == bph;
    }

    public void bpn(string serial, string firmware)
    {
        bpj = serial;
        bpl = firmware;
    }

    public void bpn(int baudRate, byte dataBits, Parity parity, Handshake handshake, StopBits stopBits)
    {
        bpm.BaudRate = baudRate;
        bpm.DataBits = dataBits;
        bpm.Parity = parity;
        bpm.Handshake = handshake;
        bpm.StopBits = stopBits;
    }
}
