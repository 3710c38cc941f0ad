using System;

namespace Teltelio
{
    /// <summary>
    /// Base of every data object the connection hands out.
    /// </summary>
    public class SensorData
    {
        public PacketHeader header;
    }

    /// <summary>
    /// time: when the frame arrived; interval: ms since the frame before it.
    /// </summary>
    public sealed class PacketHeader
    {
        public DateTime time;
        public int interval;
    }

    /// <summary>
    /// A parameter set of the capacitive sensor: levels 0 and 1 and output 2.
    /// </summary>
    public sealed class SensCASSGSParams : SensorData
    {
        public int license;
        public ushort paramNr;
        public int[] outLogic = new int[3];
        public Converted conv = new Converted();

        [Serializable]
        public sealed class Converted
        {
            public double[] onCapValue = new double[3];
            public double[] offCapValue = new double[3];
            public double[] onDelay = new double[3];
            public double[] offDelay = new double[3];
            public bool[] outLogic = new bool[3];
        }

        public void ConvertedToRawData()
        {
            for (int i = 0; i < outLogic.Length; i++)
            {
                outLogic[i] = conv.outLogic[i] ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// An answer of the device to a command; 160 and 161 confirm a parameter write.
    /// </summary>
    public sealed class SensorMessage : SensorData
    {
        public int capType;
    }
}

namespace Sonvis
{
    /// <summary>
    /// Limits of the conductivity sensor for its four measuring points.
    /// </summary>
    public sealed class SensICS1ConfDataCust : Teltelio.SensorData
    {
        public ConvData Conv = new ConvData();

        public sealed class ConvData
        {
            public double ReferenceTemperature;
            public double Formfactor;
            public double[] ConductivityMinVal = new double[4];
            public double[] ConductivityMaxVal = new double[4];
            public double[] TemperatureMinVal = new double[4];
            public double[] TemperatureMaxVal = new double[4];
            public double[] TKValue = new double[4];
        }
    }
}

/// <summary>
/// One measurement of the conductivity sensor and its orientation.
/// </summary>
public sealed class HexSensorData : Teltelio.SensorData
{
    public Measurement measurement = new Measurement();
    public Orientation orientation = new Orientation();
    public int valid_pos;

    public sealed class Measurement
    {
        public double conductivity, temperature, temperature2, raw1, raw2;
        public int channel;
        public bool lamp1, lamp2;
    }

    public sealed class Orientation
    {
        public double roll_out, pitch_out, yaw_out;
    }
}

/// <summary>
/// Curvature and transmit state of the four channels.
/// </summary>
public sealed class SensorPacket : Teltelio.SensorData
{
    public Curvature curvature = new Curvature();
    public bool[] transmitState = new bool[4];
    public Transmit transmit = new Transmit();

    public sealed class Curvature
    {
        public double[] centre = new double[4];
        public double[] upper = new double[4];
        public double[] lower = new double[4];
    }

    public sealed class Transmit
    {
        public bool[] enabled = new bool[4];
    }
}

/// <summary>
/// Range of the four channels: 2 puts a channel on the right axis.
/// </summary>
public sealed class StatusPacket : Teltelio.SensorData
{
    public int[] range = new int[4];
}
