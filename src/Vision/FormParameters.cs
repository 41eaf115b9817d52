/*
 * Dialog that edits capture parameters of one family. SetParameters fills a checked list with the
 * instances the camera reports as supported, filtered to TParameter. For each, it copies in the
 * values of a given parameter of the same concrete type and ticks it. The property grid edits
 * whichever instance is selected in place, and ApplyChanges returns the ticked instances.
 * SetParameters has to run before the form is used, because the list items and _parameters must
 * line up index by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>
    /// Edits capture parameters. Every kind of parameter the camera accepts is listed; a ticked
    /// kind is in use. The form edits copies, so the parameters it was given stay unchanged until
    /// the caller stores what ApplyChanges returns.
    /// </summary>
    public class FormParameters : Form
    {
        private CheckedListBox _clbParameters;
        private PropertyGrid _pgParameter;
        private Button _btnOk;
        private Button _btnCancel;

        /// <summary>
        /// Same order and count as the items in _clbParameters; an index into one is an index into
        /// the other.
        /// </summary>
        private readonly List<ICaptureParameter> _parameters = new List<ICaptureParameter>();

        public FormParameters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the kinds of parameter of type TParameter that the camera accepts, each with the
        /// value of the given parameter of that kind (ticked) or with the camera's default.
        /// </summary>
        public void SetParameters<TParameter>(IEnumerable<TParameter> parameters, ICamera camera)
            where TParameter : ICaptureParameter
        {
            // Built into a list once because it is searched once for each supported kind.
            var given = parameters.Cast<ICaptureParameter>().ToList();

            _parameters.Clear();
            _clbParameters.Items.Clear();
            foreach (ICaptureParameter parameter in camera.ListSupportedCaptureParameters().OfType<TParameter>())
            {
                // Matched by exact runtime type; if two given parameters share a type, the first
                // wins.
                var current = given.FirstOrDefault(p => p.GetType() == parameter.GetType());
                if (current != null)
                {
                    // Values go into the camera's instance, so the given objects are never written
                    // to.
                    CopyValues(current, parameter);
                }

                _parameters.Add(parameter);
                _clbParameters.Items.Add(KindName(parameter), current != null);
            }

            if (_clbParameters.Items.Count > 0)
            {
                // Selecting the first entry raises SelectedIndexChanged, which puts it in the
                // grid.
                _clbParameters.SelectedIndex = 0;
            }
        }

        /// <summary>All the parameters that are ticked, with their edited values.</summary>
        public IEnumerable<ICaptureParameter> ApplyChanges()
        {
            // Unticked kinds are left out even if their values were edited in the grid; ToList
            // takes the result at this moment.
            return _clbParameters.CheckedIndices.Cast<int>().Select(i => _parameters[i]).ToList();
        }

        private static void CopyValues(ICaptureParameter source, ICaptureParameter target)
        {
            // Only public properties that can be both read and written are copied; the rest keep
            // the camera's values.
            foreach (PropertyInfo property in source.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                property.SetValue(target, property.GetValue(source, null), null);
            }
        }

        /// <summary>The name of the parameter's kind, e.g. "ImageResolution".</summary>
        private static string KindName(ICaptureParameter parameter)
        {
            // Picks the first interface that derives from ICaptureParameter and is neither it nor
            // IVideoCaptureParameter; First throws if there is none.
            Type kind = parameter.GetType().GetInterfaces()
                .First(i => typeof(ICaptureParameter).IsAssignableFrom(i)
                            && i != typeof(ICaptureParameter)
                            && i != typeof(IVideoCaptureParameter));
            // Removes "ICaptureParameter" wherever it appears, so an interface named
            // ICaptureParameterFoo gives "Foo".
            return kind.Name.Replace("ICaptureParameter", string.Empty);
        }

        private void ClbParametersSelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, which clears the grid.
            _pgParameter.SelectedObject = _clbParameters.SelectedIndex >= 0 ? _parameters[_clbParameters.SelectedIndex] : null;
        }

        private void InitializeComponent()
        {
            _clbParameters = new CheckedListBox();
            _pgParameter = new PropertyGrid();
            _btnOk = new Button();
            _btnCancel = new Button();
            SuspendLayout();
            // 
            // _clbParameters
            // 
            _clbParameters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            _clbParameters.CheckOnClick = true;
            _clbParameters.FormattingEnabled = true;
            _clbParameters.Location = new Point(12, 12);
            _clbParameters.Name = "_clbParameters";
            _clbParameters.Size = new Size(160, 244);
            _clbParameters.TabIndex = 0;
            _clbParameters.SelectedIndexChanged += new EventHandler(ClbParametersSelectedIndexChanged);
            // 
            // _pgParameter
            // 
            _pgParameter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _pgParameter.HelpVisible = false;
            _pgParameter.Location = new Point(178, 12);
            _pgParameter.Name = "_pgParameter";
            _pgParameter.Size = new Size(254, 244);
            _pgParameter.TabIndex = 1;
            _pgParameter.ToolbarVisible = false;
            // 
            // _btnOk
            // 
            _btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnOk.DialogResult = DialogResult.OK;
            _btnOk.Location = new Point(276, 266);
            _btnOk.Name = "_btnOk";
            _btnOk.Size = new Size(75, 23);
            _btnOk.TabIndex = 2;
            _btnOk.Text = "OK";
            _btnOk.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(357, 266);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(75, 23);
            _btnCancel.TabIndex = 3;
            _btnCancel.Text = "Cancel";
            _btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormParameters
            // 
            AcceptButton = _btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _btnCancel;
            ClientSize = new Size(444, 301);
            Controls.Add(_clbParameters);
            Controls.Add(_pgParameter);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
            Name = "FormParameters";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Capture Parameters";
            ResumeLayout(false);
        }
    }
}
