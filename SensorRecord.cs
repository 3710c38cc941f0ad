/*
 * SensorData subtype that carries a single public flags byte.
 */
using Teltelio;

public sealed class SensorRecord : SensorData
{
	public byte flags;

	public SensorRecord()
	{
	}
}
