/*
 * A user control that lists the antenna types the antenna interface supports, fetches the antenna
 * of the chosen type and shows its ID in either the internal or the external group. Only an
 * external antenna's ID can be edited and written back. Get and Set each start an asynchronous
 * call whose completion callback moves itself onto the UI thread, ends the call and reports
 * success or failure to the status display. The external antenna returned by Get is kept in a
 * field, and Set changes and sends that same object, so Set needs a prior successful Get that
 * returned an external antenna.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss.Antenna;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Base antenna user control
    /// </summary>
    internal class UCAntennaBase : UCBase<ISsiAntenna>
    {
        public UCAntennaBase()
        { }

        protected UCAntennaBase(IStatusDisplay status, ISsiAntenna antenna) : base(status, antenna)
        { }
    }

    internal partial class UCAntenna : UCAntennaBase
    {
        /// <summary>
        /// Holds the external antenna from the last Get that returned one. It stays null until such
        /// a Get, and Set changes its ID and sends it back.
        /// </summary>
        private IAntennaExternal _externalAntenna;

        public UCAntenna(IStatusDisplay statusDisplay, ISsiAntenna antenna)
            : base(statusDisplay, antenna)
        {

            InitializeComponent();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Clearing first makes the list hold only the types returned by the call below.
            comboBoxAntennaTypes.Items.Clear();
            foreach (var antennaType in _Interface.ListSupportedAntennaTypes())
            {
                comboBoxAntennaTypes.Items.Add(antennaType);
            }
            // Moving the selection to the first item raises SelectedIndexChanged, which hides both
            // groups, so the control starts with no antenna shown.
            comboBoxAntennaTypes.SelectedIndex = 0;
        }

        private void ComboBoxAntennaTypesOnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The displayed ID belongs to the previously queried type, so both groups stay hidden
            // until the next Get reveals the matching one.
            groupBoxAntennaExternal.Visible = false;
            groupBoxInternalAntenna.Visible = false;
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Get antenna");
            // The cast works because the items were added as the values returned by
            // ListSupportedAntennaTypes.
            _Interface.BeginGetAntenna((AntennaType)comboBoxAntennaTypes.SelectedItem, OnGetAntennaCompleted);
        }

        private void OnGetAntennaCompleted(IAsyncResult ar)
        {
            // can be being called from worker thread.
            if (InvokeRequired)
            {
                // Invoke runs this method again on the UI thread, where InvokeRequired is false
                // and the body executes; the return ends the worker-thread pass.
                Invoke(new AsyncCallback(OnGetAntennaCompleted), new object[] { ar });
                return;
            }

            try
            {
                var antenna = _Interface.EndGetAntenna(ar);
                _Status.SetOperationSuccess("Get antenna");

                // Any type other than Internal is treated as external. A failed cast throws and is
                // reported through the catch below.
                if (antenna.Type == AntennaType.Internal)
                {
                    var internalAntenna = (IAntennaInternal)antenna;
                    groupBoxInternalAntenna.Visible = true;
                    // NumericUpDown throws when the value is outside 0..99999, so an ID of 100000
                    // is reported as a failed Get.
                    textBoxIdInternal.Value = internalAntenna.ID;
                }
                else
                {
                    _externalAntenna = (IAntennaExternal)antenna;
                    groupBoxAntennaExternal.Visible = true;
                    textBoxIdExternal.Value = _externalAntenna.ID;
                }
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Get antenna", exception);
            }
        }

        private void ButtonSetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Set antenna");
            // NumericUpDown keeps zero decimal places by default, so the int cast drops nothing.
            // The ID is written into the cached object before it is sent.
            _externalAntenna.ID = (int)textBoxIdExternal.Value;

            _Interface.BeginSetAntenna(_externalAntenna, OnSetAntennaCompleted);
        }

        private void OnSetAntennaCompleted(IAsyncResult ar)
        {
            // can be being called from worker thread.
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnSetAntennaCompleted), new object[] { ar });
                return;
            }

            try
            {
                // Any failure of the set request is raised here and reported as a failed
                // operation.
                _Interface.EndSetAntenna(ar);
                _Status.SetOperationSuccess("Set antenna");
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Set antenna", exception);
            }
        }
    }
}
