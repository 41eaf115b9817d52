/*
 * A user control that adds a check-ID-mode drop-down to the prism-ID target control for a 360
 * target. The constructor fills the list with the target's supported modes and selects its current
 * mode. Changing the selection writes that mode back to the target. IsValid also requires a
 * selected mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    internal class UCTarget360 : UCTargetPrismId
    {
        private System.ComponentModel.IContainer components;
        private Label label4;
        private ComboBox _cbCheckIdMode;

        /// <summary>
        /// Passing true makes any call from code a compile error, so only the designer can use this
        /// constructor; it passes a null target.
        /// </summary>
        [Obsolete("Only for Windows Forms Designer purposes", true)]
        public UCTarget360()
            : this(null, false)
        {
            
        }

        public UCTarget360(ITrimble360Target target, bool readOnly)
            : base(target, readOnly)
        {
            InitializeComponent();
            _cbCheckIdMode.ValueMember = "Name";
            // Items must be filled before SelectedItem is set, or the current mode cannot be
            // selected; the selection change also writes the same mode back to the target. The
            // designer passes no target, as in the base class.
            if (Target != null)
            {
                _cbCheckIdMode.Items.AddRange(Trimble360Target.ListSupportedCheckIdModes().Cast<object>().ToArray());
                _cbCheckIdMode.SelectedItem = Trimble360Target.CheckIdMode;
            }
            // In read-only mode the mode is still shown but cannot be changed.
            _cbCheckIdMode.Enabled = !readOnly;
        }

        public override bool IsValid
        {
            get
            {
                // With no target the list stays empty, so this case also covers the designer
                // instance.
                if (_cbCheckIdMode.SelectedItem == null)
                    return false;
                return base.IsValid;
            }
        }

        private ITrimble360Target Trimble360Target
        {
            // The base stores the target under its general type; the cast restores the 360 type
            // passed to the constructor.
            get { return (ITrimble360Target)Target; }
        }

        private void ComboBoxCheckIdModeOnSelectedIndexChanged(object sender, EventArgs e)
        {
            // This also runs for the selection made in the constructor.
            Trimble360Target.CheckIdMode = (Trimble360CheckIdMode) _cbCheckIdMode.SelectedItem;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this._cbCheckIdMode = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Check ID Mode:";
            // 
            // cbCheckIdMode
            // 
            this._cbCheckIdMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbCheckIdMode.FormattingEnabled = true;
            this._cbCheckIdMode.Location = new System.Drawing.Point(107, 88);
            this._cbCheckIdMode.Name = "_cbCheckIdMode";
            this._cbCheckIdMode.Size = new System.Drawing.Size(126, 21);
            this._cbCheckIdMode.TabIndex = 9;
            this._cbCheckIdMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCheckIdModeOnSelectedIndexChanged);
            // 
            // UCTarget360
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cbCheckIdMode);
            this.Controls.Add(this.label4);
            this.Name = "UCTarget360";
            this.Size = new System.Drawing.Size(265, 120);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this._cbCheckIdMode, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
