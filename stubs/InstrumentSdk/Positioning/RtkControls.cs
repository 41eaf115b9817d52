// Stand-in for the instrument SDK: the controls in which the user enters the RTK link, the
// correction data source and the features, and the dialog that lists an NTRIP caster's mount points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss.Rtk;

namespace Trimble.Ssi.Components.Controls.Rtk
{
    public static class RtkControlFactory
    {
        /// <summary>The control for a link type, filled from the survey's settings where they are of that type.</summary>
        public static LinkParameterControl CreateLinkParameterControl(LinkParameterType type, ISsiRtkSurvey rtk)
        {
            var saved = rtk.SurveySettings != null ? rtk.SurveySettings.LinkParameter : null;
            switch (type)
            {
                case LinkParameterType.Radio:
                    return new RadioLinkParameterControl(saved as RadioLinkParameter);
                case LinkParameterType.Internet:
                    return new LinkParameterControl("The receiver's internet connection.", new InternetLinkParameter());
                default:
                    throw new ArgumentOutOfRangeException("type", type, "Unknown link type.");
            }
        }

        public static CorrectionDataSourceControl CreateCorrectionDataSourceControl(CorrectionDataSourceType type, ISsiRtkSurvey rtk)
        {
            var saved = rtk.SurveySettings != null ? rtk.SurveySettings.CorrectionDataSource : null;
            switch (type)
            {
                case CorrectionDataSourceType.RadioBroadcast:
                    return new CorrectionDataSourceControl("Corrections broadcast by a reference station radio.", new RadioBroadcastCorrectionDataSource());
                case CorrectionDataSourceType.NTRIP:
                    return new NtripCorrectionDataSourceControl(saved as NtripCorrectionDataSource);
                default:
                    throw new ArgumentOutOfRangeException("type", type, "Unknown correction data source type.");
            }
        }

        public static RtkFeatureControl CreateRtkFeatureControl(RtkFeatureType type, ISsiRtkSurvey rtk)
        {
            bool active = rtk.SurveySettings != null
                          && rtk.SurveySettings.Features.OfType<RtkFeature>().Any(f => f.Type == type);
            return new RtkFeatureControl(type, active);
        }
    }

    public class LinkParameterControl : UserControl
    {
        private readonly ILinkParameter _linkParameter;

        internal LinkParameterControl(string description, ILinkParameter linkParameter)
        {
            _linkParameter = linkParameter;
            Controls.Add(new Label { Text = description, Dock = DockStyle.Top, Height = 40 });
        }

        public virtual ILinkParameter LinkParameter { get { return _linkParameter; } }
    }

    internal class RadioLinkParameterControl : LinkParameterControl
    {
        private readonly NumericUpDown _frequency = new NumericUpDown
        {
            Name = "numericUpDownFrequency",
            Minimum = 403,
            Maximum = 473,
            DecimalPlaces = 4,
            Increment = 0.0125m,
            Dock = DockStyle.Top
        };

        public RadioLinkParameterControl(RadioLinkParameter saved)
            : base("Radio frequency (MHz):", null)
        {
            _frequency.Value = saved != null ? (decimal)saved.Frequency : 438.125m;
            Controls.Add(_frequency);
            _frequency.BringToFront();
        }

        public override ILinkParameter LinkParameter
        {
            get { return new RadioLinkParameter { Frequency = (double)_frequency.Value }; }
        }
    }

    public class CorrectionDataSourceControl : UserControl
    {
        private readonly ICorrectionDataSource _correctionDataSource;

        internal CorrectionDataSourceControl(string description, ICorrectionDataSource correctionDataSource)
        {
            _correctionDataSource = correctionDataSource;
            if (description != null)
            {
                Controls.Add(new Label { Text = description, Dock = DockStyle.Top, Height = 40 });
            }
        }

        public virtual ICorrectionDataSource CorrectionDataSource { get { return _correctionDataSource; } }
    }

    internal class NtripCorrectionDataSourceControl : CorrectionDataSourceControl
    {
        private readonly TextBox _server = new TextBox { Name = "textBoxServer" };
        private readonly TextBox _port = new TextBox { Name = "textBoxPort", Text = "2101" };
        private readonly TextBox _mountPoint = new TextBox { Name = "textBoxMountPoint" };
        private readonly TextBox _user = new TextBox { Name = "textBoxUser" };
        private readonly TextBox _password = new TextBox { Name = "textBoxPassword", UseSystemPasswordChar = true };

        public NtripCorrectionDataSourceControl(NtripCorrectionDataSource saved)
            : base(null, null)
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(layout, "Server:", _server);
            AddRow(layout, "Port:", _port);
            AddRow(layout, "Mount point:", _mountPoint);
            AddRow(layout, "User:", _user);
            AddRow(layout, "Password:", _password);
            Controls.Add(layout);
            if (saved != null)
            {
                _server.Text = saved.ServerAddress;
                _port.Text = saved.ServerPort.ToString(CultureInfo.InvariantCulture);
                _mountPoint.Text = saved.MountPoint;
                _user.Text = saved.User;
                _password.Text = saved.Password;
            }
        }

        /// <summary>A new settings object with what the boxes hold; a port that does not parse gives 0.</summary>
        public override ICorrectionDataSource CorrectionDataSource
        {
            get
            {
                int port;
                int.TryParse(_port.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port);
                return new NtripCorrectionDataSource
                {
                    ServerAddress = _server.Text,
                    ServerPort = port,
                    MountPoint = _mountPoint.Text,
                    User = _user.Text,
                    Password = _password.Text
                };
            }
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control box)
        {
            box.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = label, AutoSize = true });
            layout.Controls.Add(box);
        }
    }

    public class RtkFeatureControl : UserControl
    {
        private readonly RtkFeatureType _type;
        private readonly CheckBox _checkBox;

        internal RtkFeatureControl(RtkFeatureType type, bool active)
        {
            _type = type;
            _checkBox = new CheckBox { Name = "checkBox" + type, Text = type.ToString(), Checked = active, Dock = DockStyle.Fill };
            Controls.Add(_checkBox);
            Height = 24;
        }

        public bool Active { get { return _checkBox.Checked; } }

        public IRtkFeature RtkFeature { get { return new RtkFeature(_type); } }
    }

    /// <summary>
    /// Lists the mount points of an NTRIP caster's source table (its STR lines) for the user to
    /// choose one. The table is loaded off the UI thread when the dialog opens.
    /// </summary>
    public class SourceTableDialog : Form
    {
        private readonly Func<IEnumerable<string>> _loadSourceTable;
        private readonly Action<string> _setStatusText;
        private readonly ListView _listView = new ListView
        {
            Name = "listViewMountPoints",
            Dock = DockStyle.Fill,
            View = View.Details,
            FullRowSelect = true,
            MultiSelect = false,
            HideSelection = false
        };

        public SourceTableDialog(Func<IEnumerable<string>> loadSourceTable, Action<string> setStatusText)
        {
            _loadSourceTable = loadSourceTable;
            _setStatusText = setStatusText;
            Text = "NTRIP Source Table";
            StartPosition = FormStartPosition.CenterParent;
            Width = 520;
            Height = 320;
            _listView.Columns.Add("Mount Point", 120);
            _listView.Columns.Add("Identifier", 120);
            _listView.Columns.Add("Format", 100);
            _listView.Columns.Add("Country", 60);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOk);
            Controls.Add(_listView);
            Controls.Add(buttons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            _listView.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
        }

        /// <summary>The mount point of the selected row, or null.</summary>
        public string SelectedMountPoint
        {
            get { return _listView.SelectedItems.Count > 0 ? _listView.SelectedItems[0].Text : null; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _setStatusText("Loading source table");
            Task.Run(() => _loadSourceTable().ToList()).ContinueWith(task =>
            {
                if (IsDisposed)
                {
                    return;
                }

                BeginInvoke(new Action(() => ShowSourceTable(task)));
            });
        }

        private void ShowSourceTable(Task<List<string>> task)
        {
            if (task.IsFaulted)
            {
                _setStatusText("Loading source table failed: " + task.Exception.GetBaseException().Message);
                return;
            }

            _listView.Items.Clear();
            foreach (string line in task.Result.Where(l => l.StartsWith("STR;", StringComparison.Ordinal)))
            {
                // STR;mountpoint;identifier;format;format-details;carrier;nav-system;network;country;...
                string[] fields = line.Split(';');
                _listView.Items.Add(new ListViewItem(new[]
                {
                    fields[1],
                    fields.Length > 2 ? fields[2] : string.Empty,
                    fields.Length > 3 ? fields[3] : string.Empty,
                    fields.Length > 8 ? fields[8] : string.Empty
                }));
            }

            _setStatusText("Source table loaded: " + _listView.Items.Count + " mount points");
        }
    }
}
