/*
 * Holds one frame of sensor data as a raw value array and twelve separate 16-bit readings, plus
 * its own calibration record.
 */
using Teltelio;

public sealed class SensorFrame : SensorData
{
    /// <summary>
    /// Stays null until assigned; the Reading fields are separate values, not views into this
    /// array.
    /// </summary>
    public ushort[] RawValues;
    public ushort Reading1;
    public ushort Reading2;
    public ushort Reading3;
    public ushort Reading4;
    public ushort Reading5;
    public ushort Reading6;
    public ushort Reading7;
    public ushort Reading8;
    public ushort Reading9;
    public ushort Reading10;
    public ushort Reading11;
    public ushort Reading12;
    /// <summary>
    /// Created with each frame, so it is non-null unless reassigned.
    /// </summary>
    public Calibration2 Calibration = new Calibration2();

    public sealed class Calibration2
    {
        public double[] Coefficients;
        public double Coefficient1, Coefficient2, Coefficient3, Coefficient4, Coefficient5, Coefficient6, Coefficient7, Coefficient8, Coefficient9, Coefficient10;
        public bool IsActive;
        /// <summary>
        /// Every new calibration record starts at 1220 until overwritten.
        /// </summary>
        public double ReferenceValue = 1220;
        public double Events, GraphTemperature, GraphHumidity;
        public bool Threshold;
    }
}
