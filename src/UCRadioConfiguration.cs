/*
 * Reads a radio's channel and network id into two editable boxes and writes them back through
 * ISsiRadioConfiguration. A small base class fixes UCBase's type argument. The control reads on
 * load and on Get, and Set parses both boxes before sending them together. Each read or write is
 * wrapped in a begin report, then a success or fail report, on the shared status display.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.RadioConfiguration;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Fixes UCBase's type argument to ISsiRadioConfiguration; both constructors only pass through.
    /// </summary>
    internal class UCRadioConfigurationBase : UCBase<ISsiRadioConfiguration>
    {
        /// <summary>
        /// Calls UCBase's parameterless constructor, so no interface or status display is passed.
        /// </summary>
        public UCRadioConfigurationBase()
        {
        }

        protected UCRadioConfigurationBase(IStatusDisplay status, ISsiRadioConfiguration radioConfiguration)
            : base(status, radioConfiguration)
        {
        }
    }

    /// <summary>
    /// Reads the radio's channel and network id and sets them from the text boxes.
    /// </summary>
    internal class UCRadioConfiguration : UCRadioConfigurationBase
    {
        private IContainer components = null;
        private Label _labelChannel;
        private TextBox _textBoxChannel;
        private Label _labelNetworkId;
        private TextBox _textBoxNetworkId;
        private Button _buttonGet;
        private Button _buttonSet;

        public UCRadioConfiguration(IStatusDisplay status, ISsiRadioConfiguration radioConfiguration)
            : base(status, radioConfiguration)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the settings once when shown. Set does not read them back, so Get must be pressed
        /// to see what the radio holds.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateSettings();
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            // Same read as on load, so the boxes show what the radio now holds.
            UpdateSettings();
        }

        private void ButtonSetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Setting radio configuration");
            try
            {
                // Both values are parsed before SetRadioSettings, so one bad box stops the whole
                // write. "12" parses, while an empty box or "abc" throws FormatException and
                // "3000000000" throws OverflowException; each is reported as a failed set.
                int channel = int.Parse(_textBoxChannel.Text, CultureInfo.InvariantCulture);
                int networkId = int.Parse(_textBoxNetworkId.Text, CultureInfo.InvariantCulture);
                _Interface.SetRadioSettings(channel, networkId);
                _Status.SetOperationSuccess("Setting radio configuration");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Setting radio configuration", ex);
            }
        }

        private void UpdateSettings()
        {
            _Status.SetOperationBegin("Getting radio configuration");
            try
            {
                // If reading Channel throws, neither box changes; if NetworkId throws, the channel
                // box already holds the new value.
                _textBoxChannel.Text = _Interface.Channel.ToString(CultureInfo.InvariantCulture);
                _textBoxNetworkId.Text = _Interface.NetworkId.ToString(CultureInfo.InvariantCulture);
                _Status.SetOperationSuccess("Getting radio configuration");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Getting radio configuration", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is checked for null because Dispose runs whether or not a container was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._labelChannel = new System.Windows.Forms.Label();
            this._textBoxChannel = new System.Windows.Forms.TextBox();
            this._labelNetworkId = new System.Windows.Forms.Label();
            this._textBoxNetworkId = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this._buttonSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelChannel
            // 
            this._labelChannel.AutoSize = true;
            this._labelChannel.Location = new System.Drawing.Point(11, 16);
            this._labelChannel.Name = "_labelChannel";
            this._labelChannel.Size = new System.Drawing.Size(49, 13);
            this._labelChannel.TabIndex = 0;
            this._labelChannel.Text = "Channel:";
            // 
            // _textBoxChannel
            // 
            this._textBoxChannel.Location = new System.Drawing.Point(80, 13);
            this._textBoxChannel.Name = "_textBoxChannel";
            this._textBoxChannel.Size = new System.Drawing.Size(100, 20);
            this._textBoxChannel.TabIndex = 1;
            // 
            // _labelNetworkId
            // 
            this._labelNetworkId.AutoSize = true;
            this._labelNetworkId.Location = new System.Drawing.Point(11, 42);
            this._labelNetworkId.Name = "_labelNetworkId";
            this._labelNetworkId.Size = new System.Drawing.Size(63, 13);
            this._labelNetworkId.TabIndex = 2;
            this._labelNetworkId.Text = "Network ID:";
            // 
            // _textBoxNetworkId
            // 
            this._textBoxNetworkId.Location = new System.Drawing.Point(80, 39);
            this._textBoxNetworkId.Name = "_textBoxNetworkId";
            this._textBoxNetworkId.Size = new System.Drawing.Size(100, 20);
            this._textBoxNetworkId.TabIndex = 3;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(14, 67);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(75, 23);
            this._buttonGet.TabIndex = 4;
            this._buttonGet.Text = "Get";
            this._buttonGet.UseVisualStyleBackColor = true;
            this._buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
            // 
            // _buttonSet
            // 
            this._buttonSet.Location = new System.Drawing.Point(105, 67);
            this._buttonSet.Name = "_buttonSet";
            this._buttonSet.Size = new System.Drawing.Size(75, 23);
            this._buttonSet.TabIndex = 5;
            this._buttonSet.Text = "Set";
            this._buttonSet.UseVisualStyleBackColor = true;
            this._buttonSet.Click += new System.EventHandler(this.ButtonSetOnClick);
            // 
            // UCRadioConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._buttonSet);
            this.Controls.Add(this._buttonGet);
            this.Controls.Add(this._textBoxNetworkId);
            this.Controls.Add(this._labelNetworkId);
            this.Controls.Add(this._textBoxChannel);
            this.Controls.Add(this._labelChannel);
            this.Name = "UCRadioConfiguration";
            this.Size = new System.Drawing.Size(200, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
