// Stand-in for the instrument SDK: the simulated receiver's NTRIP client. It speaks NTRIP 1.0 over
// TCP: a request for a mount point is answered either with "ICY 200 OK" and the correction stream
// (RTCM 3 frames) or, for a mount point the caster does not know, with its source table. All
// calls block, so the receiver makes them on a worker thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace InstrumentSdk.Simulator
{
    internal class SimNtripClient
    {
        private const int ConnectTimeoutMs = 5000;

        private readonly string _host;
        private readonly int _port;
        private readonly string _user;
        private readonly string _password;
        private TcpClient _tcp;
        private Stream _stream;

        public SimNtripClient(string host, int port, string user, string password)
        {
            _host = host;
            _port = port;
            _user = user;
            _password = password;
        }

        /// <summary>Asks for the mount point: true when the stream follows, false when the caster does not know it.</summary>
        public bool OpenStream(string mountPoint)
        {
            string status = Request(mountPoint ?? string.Empty);
            if (status.StartsWith("ICY 200", StringComparison.Ordinal) || status.StartsWith("HTTP/1.1 200", StringComparison.Ordinal))
            {
                return true;
            }

            if (status.StartsWith("SOURCETABLE 200", StringComparison.Ordinal))
            {
                return false;
            }

            throw new IOException("The caster answered '" + status + "'.");
        }

        /// <summary>Reads RTCM 3 frames until the stream ends and hands each message (without frame) over.</summary>
        public void ReadMessages(Action<byte[]> onMessage)
        {
            while (true)
            {
                int b = _stream.ReadByte();
                if (b < 0)
                {
                    return;
                }

                if (b != Rtcm3Frame.Preamble)
                {
                    continue;
                }

                byte[] header = ReadExactly(2);
                if (header == null)
                {
                    return;
                }

                int length = ((header[0] & 0x03) << 8) | header[1];
                byte[] rest = ReadExactly(length + 3);
                if (rest == null)
                {
                    return;
                }

                var frame = new byte[3 + length + 3];
                frame[0] = (byte)b;
                header.CopyTo(frame, 1);
                rest.CopyTo(frame, 3);
                if (Rtcm3Frame.Crc24Q(frame, 3 + length) == ((rest[length] << 16) | (rest[length + 1] << 8) | rest[length + 2]))
                {
                    var message = new byte[length];
                    Array.Copy(rest, message, length);
                    onMessage(message);
                }
            }
        }

        /// <summary>Requests the caster's source table and returns its lines up to ENDSOURCETABLE.</summary>
        public IEnumerable<string> LoadSourceTable()
        {
            try
            {
                string status = Request(string.Empty);
                if (!status.StartsWith("SOURCETABLE 200", StringComparison.Ordinal))
                {
                    throw new IOException("The caster answered '" + status + "' instead of its source table.");
                }

                var lines = new List<string>();
                string line;
                while ((line = ReadLine()) != null && line != "ENDSOURCETABLE")
                {
                    lines.Add(line);
                }

                return lines;
            }
            finally
            {
                Close();
            }
        }

        public void Close()
        {
            var tcp = _tcp;
            if (tcp != null)
            {
                tcp.Close();
            }
        }

        /// <summary>Connects, sends an NTRIP 1.0 request and returns the status line, with the headers read.</summary>
        private string Request(string mountPoint)
        {
            _tcp = new TcpClient();
            try
            {
                if (!_tcp.ConnectAsync(_host, _port).Wait(ConnectTimeoutMs))
                {
                    throw new TimeoutException("No answer from " + _host + ":" + _port + ".");
                }
            }
            catch (Exception ex)
            {
                _tcp.Close();
                var aggregate = ex as AggregateException;
                throw aggregate != null ? aggregate.GetBaseException() : ex;
            }

            _stream = _tcp.GetStream();
            var request = new StringBuilder();
            request.Append("GET /").Append(mountPoint).Append(" HTTP/1.0\r\n");
            request.Append("User-Agent: NTRIP SimGnssReceiver/1.0\r\n");
            if (!string.IsNullOrEmpty(_user))
            {
                string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(_user + ":" + _password));
                request.Append("Authorization: Basic ").Append(credentials).Append("\r\n");
            }

            request.Append("\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(request.ToString());
            _stream.Write(bytes, 0, bytes.Length);

            string status = ReadLine();
            if (status == null)
            {
                throw new IOException("The caster closed the connection without an answer.");
            }

            // Skip the headers up to the empty line (an "ICY 200 OK" answer has none).
            if (!status.StartsWith("ICY", StringComparison.Ordinal))
            {
                string header;
                while (!string.IsNullOrEmpty(header = ReadLine()))
                {
                }
            }

            return status;
        }

        private string ReadLine()
        {
            var line = new StringBuilder();
            while (true)
            {
                int b = _stream.ReadByte();
                if (b < 0)
                {
                    return line.Length > 0 ? line.ToString() : null;
                }

                if (b == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }

                line.Append((char)b);
            }
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }

                read += n;
            }

            return buffer;
        }
    }
}
