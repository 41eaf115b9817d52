/*
 * Runs a prism search on the instrument asynchronously and shows where it ended. The search
 * interface from the base class starts the search and hands completion to SearchCompleted. That
 * method moves itself onto the UI thread before calling EndSearch and writing the horizontal and
 * vertical angles. A second interface, for targets, gives the current target type, shown on load
 * and again at each search start. The angle boxes are emptied when a search starts, so they stay
 * empty after a failed one.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.TotalStation.Search;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Search panel: shows the current target; "Search" looks for a prism around the current
    /// pointing, turns the instrument to it and shows its angles.
    /// </summary>
    internal class UCSearchTotalStation : UCBase<ISsiSearch>
    {
        private const string SearchOperation = "Searching for prism";

        /// <summary>
        /// Kept here because the base class holds only the search interface.
        /// </summary>
        private readonly ISsiTargets _targets;
        private Label _labelTarget;
        private TextBox _textBoxTarget;
        private Button _buttonSearch;
        private Label _labelHa;
        private TextBox _textBoxHa;
        private Label _labelVa;
        private TextBox _textBoxVa;

        public UCSearchTotalStation(IStatusDisplay statusDisplay, ISsiSearch search, ISsiTargets targets)
            : base(statusDisplay, search)
        {
            _targets = targets;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowTarget();
        }

        private void ShowTarget()
        {
            ITarget target = _targets.GetTarget();
            // A null target is shown as "None" rather than left blank.
            _textBoxTarget.Text = target == null ? "None" : target.TargetType.ToString();
        }

        private void ButtonSearchOnClick(object sender, EventArgs e)
        {
            ShowTarget();
            _textBoxHa.Text = string.Empty;
            _textBoxVa.Text = string.Empty;
            _Status.SetOperationBegin(SearchOperation);
            // Returns at once; success or failure is reported only later, from SearchCompleted.
            _Interface.BeginSearch(SearchCompleted);
        }

        private void SearchCompleted(IAsyncResult ar)
        {
            // The instrument may complete on a worker thread; the angle boxes are controls.
            if (InvokeRequired)
            {
                // Invoke waits while the UI thread runs this method again with the same result;
                // the return stops the rest from running on the worker thread as well.
                Invoke(new AsyncCallback(SearchCompleted), new object[] { ar });
                return;
            }

            try
            {
                // Any exception from EndSearch or from formatting the angles lands in the status
                // display.
                var angles = _Interface.EndSearch(ar);
                _textBoxHa.Text = Units.Angles.Format(angles.HorizontalAngle);
                _textBoxVa.Text = Units.Angles.Format(angles.VerticalAngle);
                _Status.SetOperationSuccess(SearchOperation);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(SearchOperation, ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelTarget = new System.Windows.Forms.Label();
            this._textBoxTarget = new System.Windows.Forms.TextBox();
            this._buttonSearch = new System.Windows.Forms.Button();
            this._labelHa = new System.Windows.Forms.Label();
            this._textBoxHa = new System.Windows.Forms.TextBox();
            this._labelVa = new System.Windows.Forms.Label();
            this._textBoxVa = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _labelTarget
            // 
            this._labelTarget.AutoSize = true;
            this._labelTarget.Location = new System.Drawing.Point(11, 16);
            this._labelTarget.Name = "_labelTarget";
            this._labelTarget.Size = new System.Drawing.Size(41, 13);
            this._labelTarget.TabIndex = 0;
            this._labelTarget.Text = "Target:";
            // 
            // _textBoxTarget
            // 
            this._textBoxTarget.Location = new System.Drawing.Point(80, 13);
            this._textBoxTarget.Name = "_textBoxTarget";
            this._textBoxTarget.ReadOnly = true;
            this._textBoxTarget.Size = new System.Drawing.Size(100, 20);
            this._textBoxTarget.TabIndex = 1;
            // 
            // _buttonSearch
            // 
            this._buttonSearch.Location = new System.Drawing.Point(186, 11);
            this._buttonSearch.Name = "_buttonSearch";
            this._buttonSearch.Size = new System.Drawing.Size(75, 23);
            this._buttonSearch.TabIndex = 2;
            this._buttonSearch.Text = "Search";
            this._buttonSearch.UseVisualStyleBackColor = true;
            this._buttonSearch.Click += new System.EventHandler(this.ButtonSearchOnClick);
            // 
            // _labelHa
            // 
            this._labelHa.AutoSize = true;
            this._labelHa.Location = new System.Drawing.Point(11, 42);
            this._labelHa.Name = "_labelHa";
            this._labelHa.Size = new System.Drawing.Size(25, 13);
            this._labelHa.TabIndex = 3;
            this._labelHa.Text = "HA:";
            // 
            // _textBoxHa
            // 
            this._textBoxHa.Location = new System.Drawing.Point(80, 39);
            this._textBoxHa.Name = "_textBoxHa";
            this._textBoxHa.ReadOnly = true;
            this._textBoxHa.Size = new System.Drawing.Size(100, 20);
            this._textBoxHa.TabIndex = 4;
            // 
            // _labelVa
            // 
            this._labelVa.AutoSize = true;
            this._labelVa.Location = new System.Drawing.Point(11, 68);
            this._labelVa.Name = "_labelVa";
            this._labelVa.Size = new System.Drawing.Size(24, 13);
            this._labelVa.TabIndex = 5;
            this._labelVa.Text = "VA:";
            // 
            // _textBoxVa
            // 
            this._textBoxVa.Location = new System.Drawing.Point(80, 65);
            this._textBoxVa.Name = "_textBoxVa";
            this._textBoxVa.ReadOnly = true;
            this._textBoxVa.Size = new System.Drawing.Size(100, 20);
            this._textBoxVa.TabIndex = 6;
            // 
            // UCSearchTotalStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelTarget);
            this.Controls.Add(this._textBoxTarget);
            this.Controls.Add(this._buttonSearch);
            this.Controls.Add(this._labelHa);
            this.Controls.Add(this._textBoxHa);
            this.Controls.Add(this._labelVa);
            this.Controls.Add(this._textBoxVa);
            this.Name = "UCSearchTotalStation";
            this.Size = new System.Drawing.Size(274, 98);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
