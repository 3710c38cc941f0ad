using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

public sealed class SerialScanner
{
    /// <summary>
    /// 通讯端口委托
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public delegate List<Frame> ReceiveCallback(ref string buffer);

    public PortSession Connection;
    public ReceiveCallback receiver;

    public bool configFound = false;

    string received = string.Empty;

	/// <summary>
	/// 构造函数
	/// </summary>
	public SerialScanner()
	{
        Connection = new PortSession();
        Connection.Port.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
	}

    /// <summary>
    /// 析构函数
    /// </summary>
    ~SerialScanner()
    {
        // The finalizer closes the port if the object is collected while it is still open.
        ClosePort();
    }

    #region 私有方法
    /// <summary>
    /// Runs on a thread-pool thread, one call at a time; every exception, including one from an
    /// unset receiver, is swallowed.
    /// </summary>
    private void OnDataReceived(Object sender, SerialDataReceivedEventArgs args)
    {
        try
        {

            lock (this)
            {
                if (Connection.Port.IsOpen)
                {
                    received += Connection.Port.ReadExisting();

                    // The buffer is passed by reference so the callback can remove the text it has
                    // consumed; anything left stays in received and is prefixed to the next read.
                    receiver(ref received);
                }
            }
        }
        catch
        {
        }
    }
    #endregion

	/// <summary>
	/// 设置波特率
	/// </summary>
	public void UseSlowBaud()
	{
        Connection.Port.BaudRate = 38400;
        Connection.Port.DataBits = 8;
        Connection.Port.Parity = Parity.None;
        Connection.Port.Handshake = Handshake.None;
        Connection.Port.StopBits = StopBits.Two;
	}

    /// <summary>
    /// 设置正常工作波特率
    /// </summary>
    public void UseFastBaud()
    {
        Connection.Port.BaudRate = 115200;
        Connection.Port.DataBits = 8;
        Connection.Port.Parity = Parity.None;
        Connection.Port.Handshake = Handshake.None;
        Connection.Port.StopBits = StopBits.Two;
    }

	/// <summary>
	/// 查找串口
	/// </summary>
	/// <returns>查找到的串口会话</returns>
    public PortSession AutoDetect()
    {
        PortSession session = new PortSession();

        Connection.DeviceFound = false;
        session.DeviceFound = false;
        // The slow rate is tried first; the fast rate is probed only when no port matched at
        // 38400.
        session = ProbePorts(38400, 8, Parity.None, Handshake.None, StopBits.Two);
        if (session.DeviceFound)
        {
            UseSlowBaud();
        }
        else if (!session.DeviceFound)
        {
               session = ProbePorts(115200, 8, Parity.None, Handshake.None, StopBits.Two);
                if (session.DeviceFound)
                    this.UseFastBaud();
        }
        return session;
    }

    /// <summary>
    /// 查找串口
    /// </summary>
    /// <param name="baudRate">波特率</param>
    /// <param name="dataBits">数据位</param>
    /// <param name="parity">检验位</param>
    /// <param name="handshake">异步握手协议</param>
    /// <param name="stopBits">停止位</param>
    /// <returns></returns>
    private PortSession ProbePorts(int baudRate, byte dataBits, Parity parity, Handshake handshake, StopBits stopBits)
    {
        string[] portNames = SerialPort.GetPortNames();
        string[] texts = new string[portNames.Length];
        PortSession session = new PortSession();

        SerialPort[] ports = new SerialPort[portNames.Length];

        if (Connection.Port.IsOpen)
            Connection.Port.Close();

        // The old port object is discarded with its handler; the new one gets the handler too, so
        // a port named and reopened later by the caller still delivers its data.
        Connection.Port.Dispose();
        Connection.Port = new SerialPort();
        Connection.Port.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);

        for (int i = 0; i < portNames.Length; i++)
        {
            ports[i] = new SerialPort ();

            ports[i].BaudRate = baudRate;
            ports[i].DataBits = dataBits;
            ports[i].Parity = parity;
            ports[i].Handshake = handshake;
            ports[i].StopBits = stopBits;

            ports[i].PortName = portNames[i];
            // Under Mono, ReadExisting on a silent port waits until data comes unless a read
            // timeout is set; the timeout makes it throw instead, and the port is skipped.
            ports[i].ReadTimeout = 100;

            try
            {
                // A freshly created SerialPort is never open, so this branch only matters if the
                // object was opened elsewhere.
                if (ports[i].IsOpen)
                {
                    ports[i].Close();
                    Thread.Sleep(5);
                }

                ports[i].Open();

                Thread.Sleep(5);

                // Drop anything that arrived while opening so the read below only sees data from
                // the waiting period.
                ports[i].DiscardInBuffer();
            }
            catch
            {
            }
        }

        // Wait about one second in all (100 × 10 ms) so every port opened above has time to
        // collect incoming data before any of them is read.
        for (int i = 0; i < 100; i++)
        {
            Thread.Sleep(10);
        }

        for (int i = 0; i < portNames.Length; i++)
        {

            if (ports[i].IsOpen)
            {
                try
                {
                    texts[i] = ports[i].ReadExisting();

                    FrameParser parser = new FrameParser();

                    parser.session.SerialNumber = Connection.SerialNumber;
                    parser.session.Firmware = Connection.Firmware;

                    List<Frame> frames;

                    // Keep a copy of the raw text, because TakeFrames takes texts[i] by reference and may
                    // change it; the copy is what DeviceProbe checks when no frame is found.
                    String text = texts[i];
                    
                    frames = parser.TakeFrames(ref texts[i]);

                    if (frames.Count != 0)
                    {
                        // Only the first parsed frame decides whether this port is accepted.
                        if (Connection.Accepts(frames[0].address) && frames[0].ChecksumMatches())
                        {
                            session.Port = ports[i];

                            Connection.Port = ports[i];

                            Connection.Port.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
                            Connection.SetDevice(frames[0].serial, frames[0].firmware);

                            // 终止符 *
                            Connection.Port.ReceivedBytesThreshold = 14;
                            Connection.Port.NewLine = Convert.ToString ('*');
                            Connection.Port.BaudRate = ports[i].BaudRate;
                            Connection.Port.StopBits = ports[i].StopBits;

                            Connection.DeviceFound = true;
                            session.DeviceFound = true;
                            session.SetDevice(frames[0].serial, frames[0].firmware);
                        }
                    }
                    else
                    {
                        DeviceProbe probe = new DeviceProbe();

                        if (probe.Recognise(text))
                        {
                            // Throws if Address does not convert to a value from 0 to 255; the
                            // surrounding catch then closes this port.
                            Connection.Address = Convert.ToByte(probe.Address);
                            configFound = true;
                        }
                    }

                    // Every probed port is closed here, including the one just kept as
                    // Connection.Port, so the chosen port is left closed after detection.
                    ports[i].Close();
                }
                catch
                {
                    ports[i].Close();
                }
            }
        }

        return session;
    }

    /// <summary>
    /// 设置控制串口名称
    /// </summary>
    /// <param name="name">名称</param>
    public void SetPortName(String name)
    {
        Connection.Port.PortName = name;
    }

    /// <summary>
    /// 设置通讯串口名称和配置
    /// </summary>
    /// <param name="baudRate">波特率</param>
    /// <param name="dataBits">数据位</param>
    /// <param name="parity">检验位</param>
    /// <param name="handshake">异步握手通行协议</param>
    /// <param name="stopBits">停止位</param>
    public void ConfigurePort(int baudRate, byte dataBits, Parity parity, Handshake handshake, StopBits stopBits)
    {
        Connection.Configure(baudRate, dataBits, parity, handshake, stopBits);
    }

    public void Reopen()
    {
        try
        {
            // The port is reopened only after detection or MarkConnected has set DeviceFound.
            if (Connection.DeviceFound)
            {
                if (Connection.Port.IsOpen)
                {
                    Connection.Port.Close();
                }
                Connection.Port.Open();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// 关闭串口
    /// </summary>
    public void ClosePort()
    {
        if (Connection.Port.IsOpen)
        {
            Connection.Port.Close();
        }
    }

    /// <summary>
    /// 强制状态良好
    /// </summary>
    public void MarkConnected()
    {
        Connection.DeviceFound = true;
    }

    public String GetBuffer()
    {
        return this.received ;
    }
}
