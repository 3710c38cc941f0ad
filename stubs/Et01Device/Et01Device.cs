// Stand-in for the ET01 sensor behind its SIO interface, which this machine lacks. It is a small
// TCP server holding 28 calibration words, 32 user words and a device-info text; it answers reads
// from that memory, stores writes into it and acknowledges measurement start and stop. The line
// protocol is the one Pelnenix.Sio.Sio_ET01 speaks (README).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Et01Device
{
    public class Et01Device
    {
        public short[] Abgleich = new short[28];
        public short[] Nutzer = new short[32];
        public string Info = "ET01 stand-in";
        public bool Messung;

        private TcpListener listener;

        /// <summary>
        /// Reads the first words from a parameter file in ET01_Data's format: Int32 version, 28
        /// calibration words, 32 user words.
        /// </summary>
        public void LoadParameterFile(string fname)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(fname)))
            {
                br.ReadInt32();
                for (int i = 0; i < Abgleich.Length; i++) Abgleich[i] = br.ReadInt16();
                for (int i = 0; i < Nutzer.Length; i++) Nutzer[i] = br.ReadInt16();
            }
        }

        /// <summary>Listens on host:port (port 0 picks a free one) and returns the address taken.</summary>
        public string Start(string address)
        {
            int sep = address.LastIndexOf(':');
            listener = new TcpListener(IPAddress.Parse(address.Substring(0, sep)), int.Parse(address.Substring(sep + 1)));
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
            IPEndPoint ep = (IPEndPoint)listener.LocalEndpoint;
            return ep.Address + ":" + ep.Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread thread = new Thread(() => Talk(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        private void Talk(TcpClient client)
        {
            using (client)
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII);
                writer.NewLine = "\r\n";
                writer.AutoFlush = true;
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        writer.WriteLine(Answer(line));
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static string Words(short[] words, int start, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < start + count; i++) sb.Append(((ushort)words[i]).ToString("X4"));
            return sb.ToString();
        }

        public string Answer(string line)
        {
            string[] parts = line.Split(' ');
            lock (this)
            {
                try
                {
                    switch (parts[0])
                    {
                        case "INFO": return "INFO " + Info;
                        case "START": Messung = true; return "OK";
                        case "STOP": Messung = false; return "OK";
                        case "RA": return "A " + Words(Abgleich, 0, Abgleich.Length);
                        case "RU":
                            if (parts.Length == 1) return "U " + Words(Nutzer, 0, Nutzer.Length);
                            return "U " + parts[1] + " " + Words(Nutzer, Convert.ToInt32(parts[1], 16), 1);
                        case "WU":
                            Nutzer[Convert.ToInt32(parts[1], 16)] = (short)Convert.ToUInt16(parts[2], 16);
                            return "OK";
                    }
                }
                catch (Exception)
                {
                }
                return "ERR";
            }
        }

        /// <summary>Et01Device host:port [parameter file]</summary>
        public static void Main(string[] args)
        {
            Et01Device device = new Et01Device();
            if (args.Length > 1)
            {
                device.LoadParameterFile(args[1]);
            }
            Console.WriteLine("ET01 stand-in listening on " + device.Start(args.Length > 0 ? args[0] : "127.0.0.1:5025"));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
