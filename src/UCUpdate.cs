/*
 * Provides a refreshable control: UpdateData stamps the current time and runs on load and on each
 * Update click. Derived controls override it to add their own data after calling the base.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCUpdateBase : UCBase<ISsiInterface>
    {
        public UCUpdateBase()
        {
            
        }

        protected UCUpdateBase( IStatusDisplay status, ISsiInterface ssiInterface ) :
            base (status, ssiInterface)
        {
           
        }
    }

    internal partial class UCUpdate : UCUpdateBase
    {
        /// <summary>
        /// Passes null for both the status display and the interface.
        /// </summary>
        public UCUpdate() :
            this(null, null)
        {
        }

        public UCUpdate( IStatusDisplay status, ISsiInterface ssiInterface ) :
            base (status, ssiInterface)
        {
            InitializeComponent();
        }

        protected virtual void UpdateData()
        {
            // Invariant culture keeps the timestamp format independent of the user's regional
            // settings.
            tbLastUpdated.Text = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            UpdateData();
        }

        private void BtnUpdateOnClick(object sender, EventArgs e)
        {
            UpdateData();
        }        
    } // class
}
