/*
 * Installs the option code typed into the text box, reporting begin, success or failure to the
 * status display. The install runs through a Begin/End pair, and the completion callback is moved
 * back onto the UI thread before End is called.
 */
using System;
using Trimble.Ssi.Interfaces.Gnss;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCOptionCode : UCOptionCodeBase
    {
        public UCOptionCode(IStatusDisplay status, ISsiOptionCode optionCode)
            : base(status, optionCode)
        {
            InitializeComponent();
        }

        private void ButtonInstallOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Install option code");
            // The text is passed exactly as typed, without trimming or checks.
            _Interface.BeginInstallOptionCode(textBoxOptionCode.Text, OnInstallOptionCodeCompleted);
        }

        private void OnInstallOptionCodeCompleted(IAsyncResult ar)
        {
            // Invoke blocks the completing thread until the UI thread has run this handler again.
            if (InvokeRequired)
            {
                Invoke(new Action<IAsyncResult>(OnInstallOptionCodeCompleted), ar);
                return;
            }

            try
            {
                // Any exception thrown by End is caught below and reported as a failure.
                _Interface.EndInstallOptionCode(ar);
                _Status.SetOperationSuccess("Install option code");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Install option code", ex);
            }
        }
    }
}
