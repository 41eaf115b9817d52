/*
 * Lists a device's service information as name/value rows, refreshed whenever the inherited load
 * or Update-button path calls UpdateData. The constructor keeps the service-info interface and
 * builds the list view. UpdateData first lets the base stamp the refresh time, then rebuilds the
 * rows inside a status begin/success/fail bracket.
 */
using System;
using System.Windows.Forms;

using Trimble.Ssi.Interfaces.ServiceInfo;
using Trimble.Ssi.Interfaces.TotalStation.ServiceInfo;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCServiceInfo : UCUpdate
    {
        /// <summary>
        /// Same object passed to the base, kept here typed as the service-info interface so HasInfo
        /// and GetInfo can be called on it.
        /// </summary>
        private readonly ISsiServiceInfo _serviceInfo;
        
        public UCServiceInfo( IStatusDisplay status, ISsiServiceInfo serviceInfo ) :
            base (status, serviceInfo)
        {
            _serviceInfo = serviceInfo;

            InitializeComponent();
        }

        protected override void UpdateData()
        {
            // Runs first, so the last-updated time changes even when a later query throws.
            base.UpdateData();

            // Rows are rebuilt from scratch on each refresh; without this, every Update click
            // would append duplicate rows.
            listViewServiceInfo.Items.Clear();

            _Status.SetOperationBegin("Getting service information");
            try
            {
                // Each type is checked with HasInfo before GetInfo, so a device lacking it simply
                // gets no row rather than a query for it.
                if(_serviceInfo.HasInfo(ServiceInfoType.NextServiceDate))
                {
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Next Service Date",
                        (_serviceInfo.GetInfo<INextServiceDateInfo>(ServiceInfoType.NextServiceDate)).Value.ToShortDateString()}));
                }

                if (_serviceInfo.HasInfo(ServiceInfoType.RuntimeLeft))
                {
                    // F0 rounds the total hours to a whole number, e.g. a span of 12.6 hours shows
                    // as 13 h.
                    var value = string.Format("{0:F0} h",
                        (_serviceInfo.GetInfo<IRuntimeLeftInfo>(ServiceInfoType.RuntimeLeft)).Value.TotalHours);
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Runtime Left", value}));
                }

                if (_serviceInfo.HasInfo(ServiceInfoType.Runtime))
                {
                    var value = string.Format("{0:F0} h",
                        (_serviceInfo.GetInfo<IRuntimeInfo>(ServiceInfoType.Runtime)).Value.TotalHours);
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Runtime", value}));
                }

                if (_serviceInfo.HasInfo(ServiceInfoType.ServiceRequired))
                {
                    // Boolean flags are shown as Yes or No.
                    var value = (_serviceInfo.GetInfo<IServiceRequiredInfo>(ServiceInfoType.ServiceRequired)).Value ? 
                                                                        "Yes" : "No";
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Is Service Required", value}));
                }

                // Laser entries use total-station service types but go through the same
                // service-info interface.
                if (_serviceInfo.HasInfo(ServiceInfoTypeTotalStation.LaserNeedsService))
                {
                    var value = (_serviceInfo.GetInfo<ILaserNeedsServiceInfo>(ServiceInfoTypeTotalStation.LaserNeedsService)).Value ? 
                                                                        "Yes" : "No";
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Is Laser Service Required", value}));
                }

                if (_serviceInfo.HasInfo(ServiceInfoTypeTotalStation.LaserLowPowerRuntime))
                {
                    var value = string.Format("{0:F0} h",
                        (_serviceInfo.GetInfo<ILaserLowPowerRuntimeInfo>(ServiceInfoTypeTotalStation.LaserLowPowerRuntime))
                            .Value.TotalHours);
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Laser Low Power Runtime", value}));
                }

                if (_serviceInfo.HasInfo(ServiceInfoTypeTotalStation.LaserHighPowerRuntime))
                {
                    var value =  string.Format("{0:F0} h",
                        (_serviceInfo.GetInfo<ILaserHighPowerRuntimeInfo>(ServiceInfoTypeTotalStation.LaserHighPowerRuntime))
                            .Value.TotalHours);
                    listViewServiceInfo.Items.Add(new ListViewItem(new [] {"Laser High Power Runtime", value}));
                }

                _Status.SetOperationSuccess("Getting service information");
            }
            catch (Exception ex)
            {
                // A failure leaves the rows added before it in place and skips the rest.
                _Status.SetOperationFail("Getting service information", ex);
            }
        }
    }
}
