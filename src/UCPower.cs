/*
 * Shows the power sources of an ISsiPower device in two areas: one control for the current source
 * in a panel, and a list of controls for one chosen source kind in a flow panel. On load it
 * subscribes to CurrentPowerSourceChanged, fills the combo box from the KnownPowerSource table and
 * selects the first entry, which triggers the first list query. Each query builds new
 * PowerSourceControl instances through the factory, swaps them in after disposing the old ones,
 * then refreshes every control held. The two control fields track what is shown so Dispose can
 * release it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Power;
using Trimble.Ssi.SampleApp.Controls.PowerSources;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Non-generic base binding UCBase to ISsiPower; UCPower derives from this instead of from
    /// UCBase directly.
    /// </summary>
    class UCPowerBase : UCBase<ISsiPower>
    {
        public UCPowerBase()
        {
        }

        protected UCPowerBase(IStatusDisplay status, ISsiPower power)
            : base(status, power)
        {
        }
    }

    internal partial class UCPower : UCPowerBase
    {
        /// <summary>
        /// Source kinds offered in the combo box, in display order; each delegate casts the typed
        /// GetPowerSources&lt;T&gt; results to IPowerSource so every kind shares one signature and
        /// one display path.
        /// </summary>
        private readonly KnownPowerSource[] _powerSources = new[]
        {
            new KnownPowerSource
            {
                Name = "External Power",
                GetPowerSources = power => power.GetPowerSources<IExternalPower>().Cast<IPowerSource>()
            },
            new KnownPowerSource
            {
                Name = "Internal Battery",
                GetPowerSources = power => power.GetPowerSources<IInternalBattery>().Cast<IPowerSource>()
            },
            new KnownPowerSource
            {
                Name = "Radio Battery",
                GetPowerSources = power => power.GetPowerSources<IRadioBattery>().Cast<IPowerSource>()
            }
        };

        public UCPower(IStatusDisplay status, ISsiPower power)
            : base(status, power)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Removed again in Dispose; the handler checks InvokeRequired because the event may be
            // raised off the UI thread.
            _Interface.CurrentPowerSourceChanged += InterfaceOnCurrentPowerSourceChanged;

            foreach (var known in _powerSources)
                _comboBoxPowerSourceTypes.Items.Add(known);

            // Setting SelectedIndex from -1 to 0 raises SelectedIndexChanged, which runs the first
            // QueryAndSetPowerSources; with an empty table nothing is selected or queried.
            if (_comboBoxPowerSourceTypes.Items.Count > 0)
                _comboBoxPowerSourceTypes.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes first, then disposes the controls this class built and tracks in
                // its fields.
                _Interface.CurrentPowerSourceChanged -= InterfaceOnCurrentPowerSourceChanged;
                ClearCurrentPowerSourceControl();
                ClearPowerSourceControls();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InterfaceOnCurrentPowerSourceChanged(object sender, PowerSourceEventArgs e)
        {
            // Invoke re-enters this same handler on the UI thread and waits for it; the IsDisposed
            // check keeps a marshalled call from touching text boxes of a disposed control.
            if (InvokeRequired) 
                Invoke(new EventHandler<PowerSourceEventArgs>(InterfaceOnCurrentPowerSourceChanged), sender, e);
            else
            {
                if (IsDisposed) return;
                // Local time at which the change event was handled, not a time taken from the
                // device.
                _textBoxLastChange.Text = DateTime.Now.ToLongTimeString();
                QueryAndSetCurrentPowerSource();
            }
        }

        private void ComboBoxPowerSourceTypesOnSelectedIndexChanged(object sender, EventArgs e)
        {
            var powerSource = _comboBoxPowerSourceTypes.SelectedItem as KnownPowerSource;
            // SelectedItem is null when nothing is selected, so the as-cast yields null and no
            // query runs.
            if (powerSource == null) return;
            QueryAndSetPowerSources(powerSource);

        }

        private void ButtonGetCurrentPowerSourcesOnClick(object sender, EventArgs e)
        {
            QueryAndSetCurrentPowerSource();
        }

        /// <summary>
        /// Reports begin, then success or failure through the status display; any exception from
        /// the delegate, the factory or the refresh is caught and reported instead of thrown.
        /// </summary>
        private void QueryAndSetPowerSources(KnownPowerSource powerSource)
        {
            try
            {
                _Status.SetOperationBegin("Get power sources");
                IEnumerable<IPowerSource> powerSources = powerSource.GetPowerSources(_Interface);
                IEnumerable<PowerSourceControl> controls = powerSources.Select(source => PowerSourceControlFactory.CreatePowerSourceControl(source));
                // Select is lazy; ToArray runs the factory once per source so the same instances
                // are both added to the panel and stored.
                SetPowerSourceControls(controls.ToArray());
                UpdateAllPowerSourceControls();
                _Status.SetOperationSuccess("Get power sources");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Get power sources", ex);
            }
        }

        private void QueryAndSetCurrentPowerSource()
        {
            // Builds a fresh control on every call, even when the source has not changed, and
            // reports nothing to the status display.
            IPowerSource powerSource = _Interface.CurrentPowerSource;
            PowerSourceControl control = PowerSourceControlFactory.CreatePowerSourceControl(powerSource);
            SetCurrentPowerSourceControl(control);
            UpdateAllPowerSourceControls();
        }

        /// <summary>
        /// Either field may be null before the first query or after clearing, so each is checked
        /// before its controls are refreshed.
        /// </summary>
        private void UpdateAllPowerSourceControls()
        {
            if (_currentPowerSourceControl != null)
                _currentPowerSourceControl.UpdateControls();
            if (_powerSourceControls != null)
            {
                foreach (var control in _powerSourceControls)
                    control.UpdateControls();
            }
        }

        private void SetPowerSourceControls(PowerSourceControl[] powerSourceControls)
        {
            // The old set is removed and disposed before the new controls are added, so the flow
            // panel never holds both sets.
            ClearPowerSourceControls();

            foreach (var control in powerSourceControls)
                _flowLayoutPanelPowerSourceControls.Controls.Add(control);

            _powerSourceControls = powerSourceControls;
        }

        private void ClearPowerSourceControls()
        {
            // Controls.Clear only detaches the children; the loop below disposes the instances
            // this class created.
            _flowLayoutPanelPowerSourceControls.Controls.Clear();

            if (_powerSourceControls != null)
            {
                foreach (var control in _powerSourceControls)
                    control.Dispose();
            }
            _powerSourceControls = null;
        }

        private void SetCurrentPowerSourceControl(PowerSourceControl powerSourceControl)
        {
            ClearCurrentPowerSourceControl();
            // Fill sizes the control to the panel, which stretches with the group box width
            // through its anchors.
            powerSourceControl.Dock = DockStyle.Fill;
            _panelCurrentPowerSourceControl.Controls.Add(powerSourceControl);
            _currentPowerSourceControl = powerSourceControl;
        }

        private void ClearCurrentPowerSourceControl()
        {
            _panelCurrentPowerSourceControl.Controls.Clear();
            if (_currentPowerSourceControl != null)
                _currentPowerSourceControl.Dispose();
            _currentPowerSourceControl = null;
        }

        private PowerSourceControl _currentPowerSourceControl;
        private PowerSourceControl[] _powerSourceControls;

        /// <summary>
        /// Combo box item pairing a display name with a query delegate; ToString supplies the text
        /// the combo box shows.
        /// </summary>
        private class KnownPowerSource
        {
            public string Name { get; set; }
            public Func<ISsiPower, IEnumerable<IPowerSource>> GetPowerSources { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
