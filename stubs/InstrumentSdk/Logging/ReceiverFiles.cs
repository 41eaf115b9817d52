// Stand-in for the instrument SDK: the files a GNSS receiver holds, listed and downloaded.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Gnss.ReceiverFiles
{
    public interface ISsiReceiverFilesBeta : ISsiInterface
    {
        /// <summary>Lists the files the receiver holds.</summary>
        IAsyncResult BeginListFiles(AsyncCallback callback);

        IEnumerable<IReceiverFileInfo> EndListFiles(IAsyncResult asyncResult);

        /// <summary>Copies the content of a receiver file into a local file (created or overwritten).</summary>
        IAsyncResult BeginDownloadFile(IReceiverFileInfo file, string localFileName, AsyncCallback callback);

        void EndDownloadFile(IAsyncResult asyncResult);
    }

    public interface IReceiverFileInfo
    {
        string FileName { get; }

        DateTime CreationTime { get; }

        /// <summary>The size in bytes.</summary>
        long Size { get; }
    }
}
