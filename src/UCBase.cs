using System.ComponentModel;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Base class for all usercontrols. Provides flags for detecting operation in progress before shutting down
    /// </summary>
    internal class UCBase<T> : UserControl where T : ISsiInterface
    {
        #region Variables
        /// <summary>
        /// Both fields stay null (default for T) when the designer uses the parameterless
        /// constructor, so derived code that touches them must only run on controls built with the
        /// other constructor.
        /// </summary>
        readonly protected IStatusDisplay _Status;
        protected T _Interface;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Only creates the container and sets font scaling. Derived controls build their layout in
        /// their own private InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Parameterless constructor for VS designer support only!
        /// </summary>
        public UCBase() : this(null, default(T))
        {
        }
        /// <summary>
        /// Initialize usercontrol.
        /// </summary>
        /// <param name="ssiInterface">Interface instance, can be null</param>
        /// <param name="status">Status display panel, can be null</param>
        public UCBase(IStatusDisplay status, T ssiInterface)
        {
            _Status = status;
            _Interface = ssiInterface;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
