// Stand-in for the instrument SDK: a dialog that lists the properties of a camera.
using System.Collections.Generic;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Vision.Camera;

namespace Trimble.Ssi.Components.Controls
{
    public class FormProperties : Form
    {
        public FormProperties(ICamera camera)
        {
            Text = "Camera Properties";
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 360;

            var listView = new ListView { Name = "_listViewProperties", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listView.Columns.Add("Property", 150);
            listView.Columns.Add("Value", 240);
            foreach (KeyValuePair<string, string> property in camera.Properties)
            {
                listView.Items.Add(new ListViewItem(new[] { property.Key, property.Value }));
            }

            var buttonClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(listView);
            Controls.Add(buttonClose);
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
        }
    }
}
