/*
 * Builds a fixed catalogue of device interface descriptors, each pairing a display name and the
 * interface types it needs with the user-control type that exercises them, and lets callers group
 * descriptors into named configurations. The static constructor fills every static descriptor
 * field once. Instances start with an empty list that callers fill with those shared descriptors.
 * Because the descriptors are shared objects with public setters, any change to one is seen by
 * every configuration holding it.
 */
namespace Trimble.Ssi.SampleApp
{
    using System;
    using System.Collections.Generic;
    using Trimble.Ssi.Interfaces;
    using Trimble.Ssi.Interfaces.Calibration;
    using Trimble.Ssi.Interfaces.Debug;
    using Trimble.Ssi.Interfaces.Gnss;
    using Trimble.Ssi.Interfaces.Gnss.Antenna;
    using Trimble.Ssi.Interfaces.Gnss.DataLog;
    using Trimble.Ssi.Interfaces.Gnss.ElectronicBubble;
    using Trimble.Ssi.Interfaces.Gnss.Positioning;
    using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
    using Trimble.Ssi.Interfaces.Gnss.Rtk;
    using Trimble.Ssi.Interfaces.Gnss.RtxQuickStart;
    using Trimble.Ssi.Interfaces.Gnss.Satellites;
    using Trimble.Ssi.Interfaces.Joystick;
    using Trimble.Ssi.Interfaces.Power;
    using Trimble.Ssi.Interfaces.RadioConfiguration;
    using Trimble.Ssi.Interfaces.SensorProperties;
    using Trimble.Ssi.Interfaces.ServiceInfo;
    using Trimble.Ssi.Interfaces.Servo;
    using Trimble.Ssi.Interfaces.SSISetup;
    using Trimble.Ssi.Interfaces.Tilt;
    using Trimble.Ssi.Interfaces.TotalStation;
    using Trimble.Ssi.Interfaces.TotalStation.Corrections;
    using Trimble.Ssi.Interfaces.TotalStation.Observations;
    using Trimble.Ssi.Interfaces.TotalStation.Search;
    using Trimble.Ssi.Interfaces.TotalStation.Targets;
    using Trimble.Ssi.Interfaces.Vision;
    using Trimble.Ssi.SampleApp.Controls;
    using Trimble.Ssi.SampleApp.Controls.Vision;

    /// <summary>
    /// A named group of interface descriptors; the static fields form the pool that the groups draw
    /// from.
    /// </summary>
    internal class InterfaceConfiguration
    {
        #region Static Fields

        /// <summary>
        /// Each static field is assigned once in the static constructor and cannot be reassigned
        /// afterwards, because it is readonly.
        /// </summary>
        internal static readonly InterfaceInfo SsiCalibration;

        internal static readonly InterfaceInfo SsiDebugProcedures;

        internal static readonly InterfaceInfo SsiElectronicBubble;

        internal static readonly InterfaceInfo SsiFace;

        internal static readonly InterfaceInfo SsiFiles;

        internal static readonly InterfaceInfo SsiIdleAnglesTotalStation;

        internal static readonly InterfaceInfo SsiInstrumentErrors;

        internal static readonly InterfaceInfo SsiJoystick;

        internal static readonly InterfaceInfo SsiMeasurementBasic;

        internal static readonly InterfaceInfo SsiOptionCode;

        internal static readonly InterfaceInfo SsiPositioning;

        internal static readonly InterfaceInfo SsiPower;

        internal static readonly InterfaceInfo SsiPpmCorrectionParameter;

        internal static readonly InterfaceInfo SsiPressure;

        internal static readonly InterfaceInfo SsiRadioConfiguration;

        internal static readonly InterfaceInfo SsiReferenceCircle;

        internal static readonly InterfaceInfo SsiReticleTotalStation;

        internal static readonly InterfaceInfo SsiRTKSurvey;

        internal static readonly InterfaceInfo SsiRtkSurveyLog;

        internal static readonly InterfaceInfo SsiRtxQuickStart;

        internal static readonly InterfaceInfo SsiAntenna;

        internal static readonly InterfaceInfo SsiSatellites;

        internal static readonly InterfaceInfo SsiSearchTotalStation;

        internal static readonly InterfaceInfo SsiSensorProperties;

        internal static readonly InterfaceInfo SsiServiceInfo;

        internal static readonly InterfaceInfo SsiServoTotalStation;

        internal static readonly InterfaceInfo SsiTargets;

        internal static readonly InterfaceInfo SsiTemperature;

        internal static readonly InterfaceInfo SsiTilt;

        internal static readonly InterfaceInfo SsiTiltCompensator;

        internal static readonly InterfaceInfo SsiTrackingBasic;

        internal static readonly InterfaceInfo SsiTrackLightTotalStation;

        internal static readonly InterfaceInfo SsiVision;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Runs once, before the first use of the type's statics or the first instance, so every
        /// descriptor field is non-null when read. Each descriptor's Name is a literal kept apart
        /// from its types, so renaming an interface does not change it.
        /// </summary>
        static InterfaceConfiguration()
        {
            // Most descriptors list exactly one interface; the few that list two are marked where
            // they are built.
            SsiSensorProperties = new InterfaceInfo
            {
                Name = "ISsiSensorProperties",
                Interfaces = new[] { typeof(ISsiSensorProperties) },
                Control = typeof(UCSensorProperties)
            };

            // Like SsiSensorProperties this lists one interface, here with the Beta-suffixed type
            // name.
            SsiVision = new InterfaceInfo { Name = "ISsiVisionBeta", Interfaces = new[] { typeof(ISsiVisionBeta) }, Control = typeof(UCVision) };

            SsiDebugProcedures = new InterfaceInfo
            {
                Name = "ISsiDebugProcedures",
                Interfaces = new[] { typeof(ISsiDebugProcedures) },
                Control = typeof(UCDebugProcedures)
            };

            SsiTilt = new InterfaceInfo { Name = "ISsiTilt", Interfaces = new[] { typeof(ISsiTilt) }, Control = typeof(UCTilt) };

            SsiTargets = new InterfaceInfo { Name = "ISsiTargets", Interfaces = new[] { typeof(ISsiTargets) }, Control = typeof(UCTargets) };

            SsiIdleAnglesTotalStation = new InterfaceInfo
            {
                Name = "ISsiIdleAngles",
                Interfaces = new[] { typeof(ISsiIdleAngles) },
                Control = typeof(UCIdleAnglesTotalStation)
            };

            // Lists ISsiTargets after ISsiMeasurement, so the measurement control's requirements
            // include both interfaces rather than ISsiMeasurement alone.
            SsiMeasurementBasic = new InterfaceInfo
            {
                Name = "ISsiMeasurement",
                Interfaces = new[] { typeof(ISsiMeasurement), typeof(ISsiTargets) },
                Control = typeof(UCMeasurementBasic)
            };

            // Tracking also lists ISsiTargets as a second interface, the same pairing as
            // measurement.
            SsiTrackingBasic = new InterfaceInfo
            {
                Name = "ISsiTracking",
                Interfaces = new[] { typeof(ISsiTracking), typeof(ISsiTargets) },
                Control = typeof(UCTrackingBasic)
            };

            // Search likewise lists ISsiTargets second, making three descriptors that share it
            // with SsiTargets.
            SsiSearchTotalStation = new InterfaceInfo
            {
                Name = "ISsiSearch",
                Interfaces = new[] { typeof(ISsiSearch), typeof(ISsiTargets) },
                Control = typeof(UCSearchTotalStation)
            };

            SsiTemperature = new InterfaceInfo
            {
                Name = "ISsiTemperature",
                Interfaces = new[] { typeof(ISsiTemperature) },
                Control = typeof(UCTemperature)
            };

            SsiPressure = new InterfaceInfo { Name = "ISsiPressure", Interfaces = new[] { typeof(ISsiPressure) }, Control = typeof(UCPressure) };

            SsiPpmCorrectionParameter = new InterfaceInfo
            {
                Name = "ISsiPpmCorrectionParameter",
                Interfaces = new[] { typeof(ISsiPpmCorrectionParameter) },
                Control = typeof(UCPpmCorrectionParameter)
            };

            SsiRadioConfiguration = new InterfaceInfo
            {
                Name = "ISsiRadioConfiguration",
                Interfaces = new[] { typeof(ISsiRadioConfiguration) },
                Control = typeof(UCRadioConfiguration)
            };

            SsiServoTotalStation = new InterfaceInfo
            {
                Name = "ISsiServo",
                Interfaces = new[] { typeof(ISsiServo) },
                Control = typeof(UCServoTotalStation)
            };

            SsiOptionCode = new InterfaceInfo
            {
                Name = "ISsiOptionCode",
                Interfaces = new[] { typeof(ISsiOptionCode) },
                Control = typeof(UCOptionCode)
            };

            SsiSatellites = new InterfaceInfo
            {
                Name = "ISsiSatellites",
                Interfaces = new[] { typeof(ISsiSatellites) },
                Control = typeof(UCSatellites)
            };

            SsiPositioning = new InterfaceInfo
            {
                Name = "ISsiPositioning",
                Interfaces = new[] { typeof(ISsiPositioning) },
                Control = typeof(UCPositioning)
            };

            // The Name literal "ISsiRTKSurvey" is not taken from the type, and its letter case
            // differs from the ISsiRtkSurvey type listed.
            SsiRTKSurvey = new InterfaceInfo
            {
                Name = "ISsiRTKSurvey",
                Interfaces = new[] { typeof(ISsiRtkSurvey) },
                Control = typeof(UCRTKSurvey)
            };

            // Lists ISsiPositioning as a second interface next to the quick-start type, so its
            // requirements cover both.
            SsiRtxQuickStart = new InterfaceInfo
            {
                Name = "ISsiRtxQuickStartBeta",
                Interfaces = new[] { typeof(ISsiRtxQuickStartBeta), typeof(ISsiPositioning) },
                Control = typeof(UCRtxQuickStart)
            };

            SsiAntenna = new InterfaceInfo { Name = "ISsiAntenna", Interfaces = new[] { typeof(ISsiAntenna) }, Control = typeof(UCAntenna) };

            SsiElectronicBubble = new InterfaceInfo
            {
                Name = "ISsiElectronicBubbleBeta",
                Interfaces = new[] { typeof(ISsiElectronicBubbleBeta) },
                Control = typeof(UCElectronicBubble)
            };

            SsiFace = new InterfaceInfo { Name = "ISsiFace", Interfaces = new[] { typeof(ISsiFace) }, Control = typeof(UCFace) };

            SsiJoystick = new InterfaceInfo { Name = "ISsiJoystick", Interfaces = new[] { typeof(ISsiJoystick) }, Control = typeof(UCJoystick) };

            SsiTrackLightTotalStation = new InterfaceInfo
            {
                Name = "ISsiTrackLight",
                Interfaces = new[] { typeof(ISsiTrackLight) },
                Control = typeof(UCTrackLightTotalStation)
            };

            SsiReticleTotalStation = new InterfaceInfo
            {
                Name = "ISsiReticle",
                Interfaces = new[] { typeof(ISsiReticle) },
                Control = typeof(UCReticleTotalStation)
            };

            SsiReferenceCircle = new InterfaceInfo
            {
                Name = "ISsiReferenceCircle",
                Interfaces = new[] { typeof(ISsiReferenceCircle) },
                Control = typeof(UCReferenceCircle)
            };

            SsiPower = new InterfaceInfo { Name = "ISsiPower", Interfaces = new[] { typeof(ISsiPower) }, Control = typeof(UCPower) };

            SsiTiltCompensator = new InterfaceInfo
            {
                Name = "ISsiTiltCompensator",
                Interfaces = new[] { typeof(ISsiTiltCompensator) },
                Control = typeof(UCTiltCompensator)
            };

            // The field name and the Name string differ: the descriptor is filed as
            // SsiInstrumentErrors but carries the name and type of ISsiCorrectionValues.
            SsiInstrumentErrors = new InterfaceInfo
            {
                Name = "ISsiCorrectionValues",
                Interfaces = new[] { typeof(ISsiCorrectionValues) },
                Control = typeof(UCTotalStationCorrections)
            };

            SsiServiceInfo = new InterfaceInfo
            {
                Name = "ISsiServiceInfo",
                Interfaces = new[] { typeof(ISsiServiceInfo) },
                Control = typeof(UCServiceInfo)
            };

            // The field is called SsiRtkSurveyLog while its Name and type are the data-log survey
            // interface, shown through UCDataLog.
            SsiRtkSurveyLog = new InterfaceInfo
            {
                Name = "ISsiDataLogSurveyBeta",
                Interfaces = new[] { typeof(ISsiDataLogSurveyBeta) },
                Control = typeof(UCDataLog)
            };

            // The field is called SsiFiles while its Name and type are the receiver-files
            // interface.
            SsiFiles = new InterfaceInfo
            {
                Name = "ISsiReceiverFilesBeta",
                Interfaces = new[] { typeof(ISsiReceiverFilesBeta) },
                Control = typeof(UCReceiverFiles)
            };

            SsiCalibration = new InterfaceInfo { Name = "ISsiCalibration", Interfaces = new[] { typeof(ISsiCalibration) }, Control = typeof(UCCalibration) };
        }

        /// <summary>
        /// Creates an empty group; a null name is stored as given, since nothing here checks it.
        /// </summary>
        public InterfaceConfiguration(string name)
        {
            Name = name;
            // A new list per instance, so groups never share membership even when they hold the
            // same descriptor objects.
            Interfaces = new List<InterfaceInfo>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set only by the constructor, through the private setter.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The reference cannot be replaced from outside, but the list itself is mutable, so
        /// callers add or remove descriptors directly. Duplicate entries are not prevented.
        /// </summary>
        public IList<InterfaceInfo> Interfaces { get; private set; }

        #endregion

    }

    /// <summary>
    /// Describes one testable feature: the label to show, the interface types it uses, and the
    /// control type that presents it.
    /// </summary>
    internal class InterfaceInfo
    {
        #region Public Properties

        /// <summary>
        /// Free text, not checked against Interfaces; for most descriptors built above it matches
        /// the first interface's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Ordered array of interface types; in the descriptors built here the first entry is the
        /// main interface and any second entry is an additional one it depends on.
        /// </summary>
        public Type[] Interfaces { get; set; }

        /// <summary>
        /// A Type to instantiate, not an instance; each descriptor above names one control class.
        /// </summary>
        public Type Control { get; set; }

        #endregion
    }
}
