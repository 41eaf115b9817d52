/*
 * Holds the sample application's shared state: a driver manager built on first use from the
 * developer ISV details, a list of interface configurations, and a per-user folder for log files.
 * The constructor seeds the list with a single "Default" configuration, so Configurations already
 * holds that entry before any other code runs. The folder is checked, and created if absent, on
 * every read of LocalDataFolder, so callers get an existing directory without a separate setup
 * call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Trimble.Ssi.DriverManagement;

namespace Trimble.Ssi.SampleApp
{
    internal class MyApplication
    {
        /// <summary>
        /// Stays null until DriverManager is first read, then holds the instance that every later
        /// read returns.
        /// </summary>
        private IDriverManager _driverManager;

        /// <summary>
        /// The reference is readonly, but the list itself can still be changed. Its entries are
        /// exposed to callers through Configurations.
        /// </summary>
        private readonly List<InterfaceConfiguration> _configurations =
                                                  new List<InterfaceConfiguration>();
        #region Constructors

        /// <summary>
        /// Adding the default here means a new instance never exposes an empty configuration list.
        /// </summary>
        public MyApplication()
        {
            _configurations.Add(CreateDefaultConfig());
        }

        #endregion
        #region DriverManager
        public IIsvDetails IsvDetails
        {
            get
            {
                // Each read returns the library's shared Developer details, which are also passed
                // to the driver manager when it is created.
                return Trimble.Ssi.DriverManagement.IsvDetails.Developer;
            }
        }
        public IDriverManager DriverManager
        {
            get
            {
                // The null-coalescing assignment creates the manager only on the first read and
                // stores it. Later reads return the same object, so all callers share one driver
                // manager.
                return _driverManager ??
                      (_driverManager = new DriverManager(IsvDetails));
            }
        }
        #endregion
        #region LocalDataFolder
        // Default folder for saving log file
        public string LocalDataFolder
        {
            get
            {
                // The base is the per-user local application data folder, with a "Trimble" folder
                // placed under it.
                string appWorkingDir = Path.Combine(Environment.GetFolderPath(
                               Environment.SpecialFolder.LocalApplicationData), "Trimble");

                if (!Directory.Exists(appWorkingDir))
                {
                    Directory.CreateDirectory(appWorkingDir);
                }

                // The second level gives the final path <LocalApplicationData>\Trimble\SSI Sample
                // Application. Each level is created only when Directory.Exists reports it
                // missing.
                appWorkingDir = Path.Combine(appWorkingDir, "SSI Sample Application");

                if (!Directory.Exists(appWorkingDir))
                {
                    Directory.CreateDirectory(appWorkingDir);
                }

                // Returns the full path. Because the directories are checked on every call, the
                // folder is recreated if it was deleted between reads.
                return appWorkingDir;
            }
        }
        #endregion

        #region Configurations
        /// <summary>
        /// Gets all actual user configurations.
        /// </summary>
        public IEnumerable<InterfaceConfiguration> Configurations
        {
            // Returns the live list typed as IEnumerable, so callers enumerate the current entries
            // without going through List methods.
            get { return _configurations; }
        }

        /// <summary>
        /// Creates the configuration "Default" containing all visible interfaces.
        /// </summary>
        /// <returns></returns>
        private static InterfaceConfiguration CreateDefaultConfig()
        {
            // The collection initializer on Interfaces calls Add on the collection the new
            // configuration already holds, in the order listed. The blank lines in the list only
            // group related interfaces and add nothing.
            return new InterfaceConfiguration("Default")
            {
                Interfaces =
                                          {
                                                InterfaceConfiguration.SsiSensorProperties,
                                                InterfaceConfiguration.SsiDebugProcedures,
                                                InterfaceConfiguration.SsiServiceInfo,
                                                InterfaceConfiguration.SsiPpmCorrectionParameter,
                                            InterfaceConfiguration.SsiInstrumentErrors,
                                            InterfaceConfiguration.SsiRadioConfiguration,
                                            InterfaceConfiguration.SsiAntenna,
                                            InterfaceConfiguration.SsiPower,
                                            InterfaceConfiguration.SsiPressure,
                                            InterfaceConfiguration.SsiTemperature,
                                            InterfaceConfiguration.SsiOptionCode,
                                            InterfaceConfiguration.SsiSatellites,

                                                InterfaceConfiguration.SsiIdleAnglesTotalStation,
                                            InterfaceConfiguration.SsiTilt,
                                            InterfaceConfiguration.SsiTiltCompensator,
                                            InterfaceConfiguration.SsiCalibration,
                                            InterfaceConfiguration.SsiElectronicBubble,
                                            InterfaceConfiguration.SsiTrackLightTotalStation,
                                            InterfaceConfiguration.SsiReticleTotalStation,
                                            InterfaceConfiguration.SsiReferenceCircle,
                                                InterfaceConfiguration.SsiServoTotalStation,
                                            InterfaceConfiguration.SsiFace,
                                            InterfaceConfiguration.SsiJoystick,
                                            InterfaceConfiguration.SsiTargets,
                                            InterfaceConfiguration.SsiSearchTotalStation,
                                            InterfaceConfiguration.SsiMeasurementBasic,
                                            InterfaceConfiguration.SsiTrackingBasic,

                                                InterfaceConfiguration.SsiRtxQuickStart,
                                            InterfaceConfiguration.SsiRTKSurvey,
                                            InterfaceConfiguration.SsiRtkSurveyLog,

                                            InterfaceConfiguration.SsiFiles,

                                                InterfaceConfiguration.SsiPositioning,

                                            InterfaceConfiguration.SsiVision
                                            }
            };
        }

        #endregion
    }
}
