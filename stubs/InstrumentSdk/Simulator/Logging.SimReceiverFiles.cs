// Stand-in for the instrument SDK: the simulated receiver's files, listed and downloaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;

namespace InstrumentSdk.Simulator
{
    public class SimReceiverFiles : ISsiReceiverFilesBeta
    {
        private readonly SimGnssReceiver _receiver;

        public SimReceiverFiles(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public IAsyncResult BeginListFiles(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => _receiver.Files.Cast<IReceiverFileInfo>().ToList(), callback, null, 50);
        }

        public IEnumerable<IReceiverFileInfo> EndListFiles(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<List<IReceiverFileInfo>>(asyncResult);
        }

        public IAsyncResult BeginDownloadFile(IReceiverFileInfo file, string localFileName, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                SimReceiverFile held = _receiver.Files.FirstOrDefault(f => f.FileName == file.FileName);
                if (held == null)
                {
                    throw new FileNotFoundException("The receiver holds no file named " + file.FileName + ".");
                }

                File.WriteAllBytes(localFileName, held.Content.ToArray());
            }, callback, null, 100);
        }

        public void EndDownloadFile(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }
    }

    /// <summary>A file the simulated receiver holds: its name, creation time and content.</summary>
    public class SimReceiverFile : IReceiverFileInfo
    {
        public SimReceiverFile(string fileName, DateTime creationTime)
        {
            FileName = fileName;
            CreationTime = creationTime;
        }

        public string FileName { get; private set; }

        public DateTime CreationTime { get; private set; }

        public List<byte> Content { get; } = new List<byte>();

        public long Size
        {
            get { return Content.Count; }
        }

        public void Append(string text)
        {
            Content.AddRange(Encoding.ASCII.GetBytes(text));
        }

        /// <summary>A file of the given size whose lines name the file and their position in it.</summary>
        public static SimReceiverFile Filled(string fileName, DateTime creationTime, int size)
        {
            var file = new SimReceiverFile(fileName, creationTime);
            for (int line = 1; file.Size < size; line++)
            {
                file.Append(fileName + " line " + line + "\n");
            }

            file.Content.RemoveRange(size, file.Content.Count - size);
            return file;
        }
    }
}
