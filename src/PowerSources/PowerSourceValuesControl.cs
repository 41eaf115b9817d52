using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Shows a power source as a group titled with its name, holding one read-only row per value;
    /// derived views name the rows and fill them in UpdateControls.
    /// </summary>
    internal class PowerSourceValuesControl : PowerSourceControl
    {
        private readonly GroupBox _groupBox = new GroupBox { Dock = DockStyle.Fill };
        private readonly TextBox[] _textBoxes;

        protected PowerSourceValuesControl(IPowerSource powerSource, params string[] labels)
            : base(powerSource)
        {
            _textBoxes = new TextBox[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                _groupBox.Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(6, 25 + 26 * i), Text = labels[i] });
                _textBoxes[i] = new TextBox { Location = new System.Drawing.Point(90, 22 + 26 * i), ReadOnly = true, Size = new System.Drawing.Size(90, 20) };
                _groupBox.Controls.Add(_textBoxes[i]);
            }

            Controls.Add(_groupBox);
            Size = new System.Drawing.Size(195, 30 + 26 * labels.Length);
        }

        /// <summary>Titles the group with the source's name and shows the values in row order.</summary>
        protected void ShowValues(params string[] values)
        {
            _groupBox.Text = PowerSource.Name;
            for (int i = 0; i < values.Length; i++)
            {
                _textBoxes[i].Text = values[i];
            }
        }
    }
}
