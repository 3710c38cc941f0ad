using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The one serial connection that feeds every screen. It finds and opens the port through its
/// SerialScanner, turns the received frames into data objects and raises them: answers to commands
/// on DelgMcuAnswer, everything else on onNewDataProvided.
/// </summary>
public sealed class ConnectionHost
{
    public delegate void ConnectionEventHandler(Teltelio.SensorData data);

    public event ConnectionEventHandler onNewDataProvided;
    public event ConnectionEventHandler DelgMcuAnswer;

    public SerialScanner Scanner = new SerialScanner();
    public bool WithYaw;                  // the device reports yaw too
    public Frame PrimarySensor;           // the frame of the device heard first
    public string pendingCommand;         // the newest command sent and not yet answered
    public HexSensorData lastMeasurement; // the newest measurement packet
    private FrameParser parser = new FrameParser();
    private DateTime lastFrameTime;

    public ConnectionHost()
    {
        Scanner.receiver = new SerialScanner.ReceiveCallback(OnReceived);
    }

    /// <summary>
    /// Finds the device's port and opens it.
    /// </summary>
    public void Start()
    {
        Scanner.AutoDetect();
        Scanner.Reopen();
    }

    // may poll: the port is open
    public bool CanPoll()
    {
        return Scanner.Connection.Port.IsOpen;
    }

    // poll: asks the device for a measurement
    public void Poll()
    {
        Send("POL");
    }

    // port found: AutoDetect found a device
    public bool PortFound
    {
        get { return Scanner.Connection.DeviceFound; }
    }

    // close the port
    public void ClosePort()
    {
        Scanner.ClosePort();
    }

    // reopen the port after the adapter reset
    public void ReopenPort()
    {
        Scanner.Reopen();
    }

    /// <summary>
    /// Writes the on/off capacities, delays (tenths of a second) and output logic of level or
    /// output id.
    /// </summary>
    public void WritePars(uint cap, uint capIn, uint delay, uint unDelay, uint range, uint id)
    {
        Send("SET", id, cap, capIn, delay, unDelay, range);
    }

    /// <summary>
    /// Asks for the capacitance test message.
    /// </summary>
    public void ReadCapTestMsg()
    {
        Send("CAP");
    }

    private void Send(string kind, params object[] values)
    {
        PortSession session = Scanner.Connection;
        pendingCommand = Frame.Format(kind, session.Address, session.SerialNumber, session.Firmware, values);
        if (session.Port.IsOpen)
        {
            session.Port.Write(pendingCommand);
        }
    }

    /// <summary>
    /// The scanner's receiver: takes the complete frames off the text, drops those that fail their
    /// checksum and raises one data object for each of the others.
    /// </summary>
    public List<Frame> OnReceived(ref string text)
    {
        List<Frame> frames = parser.TakeFrames(ref text);
        foreach (Frame frame in frames)
        {
            if (!frame.ChecksumMatches())
            {
                continue;
            }
            pendingCommand = null;
            if (PrimarySensor == null)
            {
                PrimarySensor = frame;
            }
            Teltelio.SensorData data = ToSensorData(frame);
            if (data == null)
            {
                continue;
            }
            DateTime now = DateTime.Now;
            data.header = new Teltelio.PacketHeader();
            data.header.time = now;
            data.header.interval = lastFrameTime == DateTime.MinValue ? 0 : (int)(now - lastFrameTime).TotalMilliseconds;
            lastFrameTime = now;
            ConnectionEventHandler handler = (data is Teltelio.SensCASSGSParams || data is Teltelio.SensorMessage) ? DelgMcuAnswer : onNewDataProvided;
            if (handler != null)
            {
                handler(data);
            }
        }
        return frames;
    }

    private static double D(string text)
    {
        return double.Parse(text, CultureInfo.InvariantCulture);
    }

    private static int I(string text)
    {
        return int.Parse(text, CultureInfo.InvariantCulture);
    }

    private Teltelio.SensorData ToSensorData(Frame frame)
    {
        string[] v = frame.values;
        switch (frame.kind)
        {
            case "HEX":
                HexSensorData hex = new HexSensorData();
                hex.measurement.conductivity = D(v[0]);
                hex.measurement.temperature = D(v[1]);
                hex.measurement.temperature2 = D(v[2]);
                hex.measurement.raw1 = D(v[3]);
                hex.measurement.raw2 = D(v[4]);
                hex.measurement.channel = I(v[5]);
                hex.measurement.lamp1 = v[6] == "1";
                hex.measurement.lamp2 = v[7] == "1";
                hex.orientation.roll_out = D(v[8]);
                hex.orientation.pitch_out = D(v[9]);
                hex.orientation.yaw_out = D(v[10]);
                hex.valid_pos = I(v[11]);
                lastMeasurement = hex;
                return hex;
            case "PKT":
                SensorPacket packet = new SensorPacket();
                for (int i = 0; i < 4; i++)
                {
                    packet.curvature.centre[i] = D(v[i]);
                    packet.curvature.upper[i] = D(v[4 + i]);
                    packet.curvature.lower[i] = D(v[8 + i]);
                    packet.transmitState[i] = v[12 + i] == "1";
                    packet.transmit.enabled[i] = v[16 + i] == "1";
                }
                return packet;
            case "STA":
                StatusPacket status = new StatusPacket();
                for (int i = 0; i < 4; i++)
                {
                    status.range[i] = I(v[i]);
                }
                return status;
            case "FRM":
                SensorFrame sensorFrame = new SensorFrame();
                sensorFrame.RawValues = new ushort[12];
                for (int i = 0; i < 12; i++)
                {
                    sensorFrame.RawValues[i] = ushort.Parse(v[i], CultureInfo.InvariantCulture);
                }
                ushort[] r = sensorFrame.RawValues;
                sensorFrame.Reading1 = r[0]; sensorFrame.Reading2 = r[1]; sensorFrame.Reading3 = r[2]; sensorFrame.Reading4 = r[3];
                sensorFrame.Reading5 = r[4]; sensorFrame.Reading6 = r[5]; sensorFrame.Reading7 = r[6]; sensorFrame.Reading8 = r[7];
                sensorFrame.Reading9 = r[8]; sensorFrame.Reading10 = r[9]; sensorFrame.Reading11 = r[10]; sensorFrame.Reading12 = r[11];
                sensorFrame.Calibration.Events = D(v[12]);
                sensorFrame.Calibration.GraphTemperature = D(v[13]);
                sensorFrame.Calibration.GraphHumidity = D(v[14]);
                sensorFrame.Calibration.Threshold = v[15] == "1";
                return sensorFrame;
            case "PAR":
                Teltelio.SensCASSGSParams pars = new Teltelio.SensCASSGSParams();
                pars.license = I(v[0]);
                pars.paramNr = (ushort)I(v[1]);
                for (int i = 0; i < 3; i++)
                {
                    pars.conv.onCapValue[i] = D(v[2 + 5 * i]);
                    pars.conv.offCapValue[i] = D(v[3 + 5 * i]);
                    pars.conv.onDelay[i] = D(v[4 + 5 * i]) / 10;
                    pars.conv.offDelay[i] = D(v[5 + 5 * i]) / 10;
                    pars.outLogic[i] = I(v[6 + 5 * i]);
                    pars.conv.outLogic[i] = pars.outLogic[i] != 0;
                }
                return pars;
            case "MSG":
                Teltelio.SensorMessage message = new Teltelio.SensorMessage();
                message.capType = I(v[0]);
                return message;
            case "CFG":
                Sonvis.SensICS1ConfDataCust config = new Sonvis.SensICS1ConfDataCust();
                config.Conv.ReferenceTemperature = D(v[0]);
                config.Conv.Formfactor = D(v[1]);
                for (int i = 0; i < 4; i++)
                {
                    config.Conv.ConductivityMinVal[i] = D(v[2 + 5 * i]);
                    config.Conv.ConductivityMaxVal[i] = D(v[3 + 5 * i]);
                    config.Conv.TemperatureMinVal[i] = D(v[4 + 5 * i]);
                    config.Conv.TemperatureMaxVal[i] = D(v[5 + 5 * i]);
                    config.Conv.TKValue[i] = D(v[6 + 5 * i]);
                }
                return config;
        }
        return null;
    }
}
