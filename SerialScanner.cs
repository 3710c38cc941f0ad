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
    /// <param name="p0"></param>
    /// <returns></returns>
    public delegate List<Frame> ReceiveCallback(ref string p0);

    public PortSession Connection;
    public ReceiveCallback receiver;

    public bool configFound = false;

    string pin = string.Empty;

	/// <summary>
	/// 构造函数
	/// </summary>
	public SerialScanner()
	{
        Connection = new PortSession();
        Connection.bpm.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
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
                if (Connection.bpm.IsOpen)
                {
                    pin += Connection.bpm.ReadExisting();

                    // The buffer is passed by reference so the callback can remove the text it has
                    // consumed; anything left stays in pin and is prefixed to the next read.
                    receiver(ref pin);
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
        Connection.bpm.BaudRate = 38400;
        Connection.bpm.DataBits = 8;
        Connection.bpm.Parity = Parity.None;
        Connection.bpm.Handshake = Handshake.None;
        Connection.bpm.StopBits = StopBits.Two;
	}

    /// <summary>
    /// 设置正常工作波特率
    /// </summary>
    public void UseFastBaud()
    {
        Connection.bpm.BaudRate = 115200;
        Connection.bpm.DataBits = 8;
        Connection.bpm.Parity = Parity.None;
        Connection.bpm.Handshake = Handshake.None;
        Connection.bpm.StopBits = StopBits.Two;
    }

	/// <summary>
	/// 查找串口
	/// </summary>
	/// <returns>查找到的串口会话</returns>
    public PortSession AutoDetect()
    {
        PortSession session = new PortSession();

        Connection.bpk = false;
        session.bpk = false;
        // The slow rate is tried first; the fast rate is probed only when no port matched at
        // 38400.
        session = ProbePorts(38400, 8, Parity.None, Handshake.None, StopBits.Two);
        if (session.bpk)
        {
            UseSlowBaud();
        }
        else if (!session.bpk)
        {
               session = ProbePorts(115200, 8, Parity.None, Handshake.None, StopBits.Two);
                if (session.bpk)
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
        string[] pn = SerialPort.GetPortNames();
        string[] pm = new string[pn.Length];
        PortSession session = new PortSession();

        SerialPort[] pl = new SerialPort[pn.Length];

        if (Connection.bpm.IsOpen)
            Connection.bpm.Close();

        // The old port object is discarded with its handler; the new one gets the handler too, so
        // a port named and reopened later by the caller still delivers its data.
        Connection.bpm.Dispose();
        Connection.bpm = new SerialPort();
        Connection.bpm.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);

        for (int i = 0; i < pn.Length; i++)
        {
            pl[i] = new SerialPort ();

            pl[i].BaudRate = baudRate;
            pl[i].DataBits = dataBits;
            pl[i].Parity = parity;
            pl[i].Handshake = handshake;
            pl[i].StopBits = stopBits;

            pl[i].PortName = pn[i];
            // Under Mono, ReadExisting on a silent port waits until data comes unless a read
            // timeout is set; the timeout makes it throw instead, and the port is skipped.
            pl[i].ReadTimeout = 100;

            try
            {
                // A freshly created SerialPort is never open, so this branch only matters if the
                // object was opened elsewhere.
                if (pl[i].IsOpen)
                {
                    pl[i].Close();
                    Thread.Sleep(5);
                }

                pl[i].Open();

                Thread.Sleep(5);

                // Drop anything that arrived while opening so the read below only sees data from
                // the waiting period.
                pl[i].DiscardInBuffer();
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

        for (int i = 0; i < pn.Length; i++)
        {

            if (pl[i].IsOpen)
            {
                try
                {
                    pm[i] = pl[i].ReadExisting();

                    FrameParser _c = new FrameParser();

                    _c.wo.bpj = Connection.bpj;
                    _c.wo.bpl = Connection.bpl;

                    List<Frame> _o;

                    // Keep a copy of the raw text, because xb takes pm[i] by reference and may
                    // change it; the copy is what DeviceProbe checks when no frame is found.
                    String text = pm[i];
                    
                    _o = _c.xb(ref pm[i]);

                    if (_o.Count != 0)
                    {
                        // Only the first parsed frame decides whether this port is accepted.
                        if (Connection.bpn(_o[0].sd) && _o[0].sn())
                        {
                            session.bpm = pl[i];

                            Connection.bpm = pl[i];

                            Connection.bpm.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
                            Connection.bpn(_o[0].se, _o[0].sf);

                            // 终止符 *
                            Connection.bpm.ReceivedBytesThreshold = 14;
                            Connection.bpm.NewLine = Convert.ToString ('*');
                            Connection.bpm.BaudRate = pl[i].BaudRate;
                            Connection.bpm.StopBits = pl[i].StopBits;

                            Connection.bpk = true;
                            session.bpk = true;
                            session.bpn(_o[0].se, _o[0].sf);
                        }
                    }
                    else
                    {
                        DeviceProbe _fn = new DeviceProbe();

                        if (_fn.bpr(text))
                        {
                            // Throws if bpq does not convert to a value from 0 to 255; the
                            // surrounding catch then closes this port.
                            Connection.bph = Convert.ToByte(_fn.bpq);
                            configFound = true;
                        }
                    }

                    // Every probed port is closed here, including the one just kept as
                    // Connection.bpm, so the chosen port is left closed after detection.
                    pl[i].Close();
                }
                catch
                {
                    pl[i].Close();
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
        Connection.bpm.PortName = name;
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
        Connection.bpn(baudRate, dataBits, parity, handshake, stopBits);
    }

    public void Reopen()
    {
        try
        {
            // The port is reopened only after detection or MarkConnected has set bpk.
            if (Connection.bpk)
            {
                if (Connection.bpm.IsOpen)
                {
                    Connection.bpm.Close();
                }
                Connection.bpm.Open();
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
        if (Connection.bpm.IsOpen)
        {
            Connection.bpm.Close();
        }
    }

    /// <summary>
    /// 强制状态良好
    /// </summary>
    public void MarkConnected()
    {
        Connection.bpk = true;
    }

    public String GetBuffer()
    {
        return this.pin ;
    }
}
