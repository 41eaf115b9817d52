using System;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Shows the progress and outcome of operations to the user. Implementations must marshal
    /// themselves to the UI thread, because panels call them from SDK callbacks and events.
    /// </summary>
    public interface IStatusDisplay
    {
        void SetOperationBegin(string operation);

        void SetOperationSuccess(string operation);

        void SetOperationFail(string operation, Exception exception);

        void SetStatusText(string text);
    }
}
