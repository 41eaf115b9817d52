// Stand-in for an NTRIP caster, for the RTK survey of the simulated GNSS receiver. It listens on
// loopback and speaks NTRIP 1.0: "GET /<mount point>" of a mount point in its source table gets
// "ICY 200 OK" and an RTCM 3 stream (one message 1006 a second: the station's position, ID and
// antenna height); any other request gets the source table, read from sourcetable.txt beside it.
// Usage: NtripCaster.exe [port]   (default 2101)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using InstrumentSdk.Simulator;

namespace NtripCaster
{
    public static class Program
    {
        public const int DefaultPort = 2101;

        public static int Main(string[] args)
        {
            int port = DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                Console.Error.WriteLine("Usage: NtripCaster.exe [port]");
                return 2;
            }

            string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sourcetable.txt");
            using (var caster = new Caster(File.ReadAllLines(table)))
            {
                caster.Start(port);
                Console.WriteLine("NTRIP caster listening on 127.0.0.1:" + caster.Port + " (Ctrl+C to stop)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }

            return 0;
        }
    }

    /// <summary>The caster: start it on a port (0 picks a free one), dispose it to stop.</summary>
    public sealed class Caster : IDisposable
    {
        private readonly string[] _sourceTable;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;

        public Caster(IEnumerable<string> sourceTableLines)
        {
            _sourceTable = sourceTableLines.Where(l => l.Trim().Length > 0).ToArray();
        }

        public int Port { get; private set; }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "NTRIP caster" }.Start();
        }

        public void Dispose()
        {
            if (_listener != null)
            {
                _listener.Stop();
            }

            lock (_clients)
            {
                foreach (var client in _clients)
                {
                    client.Close();
                }
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    lock (_clients)
                    {
                        _clients.Add(client);
                    }

                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string request = reader.ReadLine() ?? string.Empty;
                    string line;
                    // Request headers, any Authorization line among them, are read up to the blank
                    // line and then dropped, so this stub streams every listed mount point without
                    // credentials. A real NTRIP caster asks for credentials, and refuses the
                    // stream without them, when the source table entry's authentication field
                    // calls for it.
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                    }

                    // "GET /MOUNT HTTP/1.0"
                    string[] parts = request.Split(' ');
                    string mountPoint = parts.Length > 1 && parts[1].StartsWith("/", StringComparison.Ordinal) ? parts[1].Substring(1) : string.Empty;
                    string[] station = _sourceTable.Select(l => l.Split(';'))
                        .FirstOrDefault(f => f[0] == "STR" && f.Length > 18 && f[1] == mountPoint && mountPoint.Length > 0);
                    Console.WriteLine(request + " -> " + (station != null ? "stream" : "source table"));
                    if (station == null)
                    {
                        SendSourceTable(stream);
                    }
                    else
                    {
                        SendStream(stream, station);
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
            }
        }

        private void SendSourceTable(Stream stream)
        {
            string body = string.Join("\r\n", _sourceTable) + "\r\nENDSOURCETABLE\r\n";
            string header = "SOURCETABLE 200 OK\r\nServer: NtripCaster stand-in\r\nContent-Type: text/plain\r\nContent-Length: "
                            + Encoding.ASCII.GetByteCount(body) + "\r\n\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(header + body);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static void SendStream(Stream stream, string[] station)
        {
            byte[] ok = Encoding.ASCII.GetBytes("ICY 200 OK\r\n");
            stream.Write(ok, 0, ok.Length);
            // A real caster forwards whatever the base station's server sends on the mount point.
            // This stub builds one frame once and resends it unchanged, so a client gets the
            // station's position but never any observation or correction messages.
            byte[] frame = Rtcm.Frame(Rtcm.Message1006(station));
            while (true)
            {
                stream.Write(frame, 0, frame.Length);
                stream.Flush();
                Thread.Sleep(1000);
            }
        }
    }

    /// <summary>RTCM 3 message 1006 of a source table station, and its frame.</summary>
    internal static class Rtcm
    {
        public static byte[] Message1006(string[] str)
        {
            double lat = Parse(str[9]) * Math.PI / 180;
            double lon = Parse(str[10]) * Math.PI / 180;
            // misc field: h=<ellipsoidal height m>,ah=<antenna height m>,id=<station id>
            var misc = str[18].Split(',').Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            double h = misc.ContainsKey("h") ? Parse(misc["h"]) : 0;
            double antennaHeight = misc.ContainsKey("ah") ? Parse(misc["ah"]) : 0;
            int id = misc.ContainsKey("id") ? int.Parse(misc["id"], CultureInfo.InvariantCulture) : 0;

            const double a = 6378137.0, f = 1 / 298.257223563;
            double e2 = f * (2 - f);
            double n = a / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
            double x = (n + h) * Math.Cos(lat) * Math.Cos(lon);
            double y = (n + h) * Math.Cos(lat) * Math.Sin(lon);
            double z = (n * (1 - e2) + h) * Math.Sin(lat);

            var bits = new BitWriter();
            bits.Put(1006, 12);
            bits.Put(id, 12);
            bits.Put(0, 6);             // ITRF realization year
            bits.Put(0xD, 4);           // GPS, no GLONASS, Galileo, reference station
            bits.Put((long)Math.Round(x / 0.0001), 38);
            bits.Put(0, 2);
            bits.Put((long)Math.Round(y / 0.0001), 38);
            bits.Put(0, 2);
            bits.Put((long)Math.Round(z / 0.0001), 38);
            bits.Put((long)Math.Round(antennaHeight / 0.0001), 16);
            return bits.ToArray();
        }

        public static byte[] Frame(byte[] message)
        {
            var frame = new byte[message.Length + 6];
            frame[0] = Rtcm3Frame.Preamble;
            frame[1] = (byte)((message.Length >> 8) & 0x03);
            frame[2] = (byte)(message.Length & 0xFF);
            message.CopyTo(frame, 3);
            int crc = Rtcm3Frame.Crc24Q(frame, message.Length + 3);
            frame[message.Length + 3] = (byte)(crc >> 16);
            frame[message.Length + 4] = (byte)(crc >> 8);
            frame[message.Length + 5] = (byte)crc;
            return frame;
        }

        private static double Parse(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private sealed class BitWriter
        {
            private readonly List<bool> _bits = new List<bool>();

            public void Put(long value, int count)
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    _bits.Add(((value >> i) & 1) != 0);
                }
            }

            public byte[] ToArray()
            {
                var bytes = new byte[(_bits.Count + 7) / 8];
                for (int i = 0; i < _bits.Count; i++)
                {
                    if (_bits[i])
                    {
                        bytes[i / 8] |= (byte)(0x80 >> (i % 8));
                    }
                }

                return bytes;
            }
        }
    }
}
