using System;
using System.Windows.Forms;
using System.Globalization;
using Trimble.Ssi.Interfaces.Servo;
using Trimble.Ssi.Components.Core.Formats;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// User control for various turn to parameter types demonstration.
    /// This control generates a turn to parameter using the current
    /// ISsiServo instance.
    /// </summary>
    public partial class UCTurnToParameter : UserControl
    {
        public UCTurnToParameter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use the servo's ListSupportedTurnToParameterTypes to populate the
        /// combobox
        /// </summary>
        /// <param name="servo">the instrument for which we populate the parameter types</param>
        public void SetServo(ISsiServo servo)
        {
            // GetParameter and GetParameterInfo use this servo, so SetServo must run before either
            // is called.
            _servo = servo;
            // Items are appended without clearing, so a second call lists every type again.
            foreach(TurnToParameterType supportedParameter in servo.ListSupportedTurnToParameterTypes())
            {
                _cbTurnToParameterType.Items.Add(supportedParameter);
            }

            // Selecting the first entry raises SelectedIndexChanged, which shows the matching
            // input panels. With an empty list nothing is selected and the panels keep their
            // designer visibility.
            if (_cbTurnToParameterType.Items.Count > 0) _cbTurnToParameterType.SelectedIndex = 0;
        }

        /// <summary>
        /// Creates the parameter depending on the selected type.
        /// </summary>
        /// <returns>The parameter that was created from the content of the controls.</returns>
        public ITurnToParameter GetParameter()
        {
            TurnToParameterType parameterType = (TurnToParameterType)_cbTurnToParameterType.SelectedItem;

            double horizontal;
            double vertical;
            double slopeDistance;
            try
            {
                horizontal = Angle.Parse(_tbHAngle.Text);
                vertical = Angle.Parse(_tbVAngle.Text);
                slopeDistance = Units.Distances.Parse(_tbSlopeDistance.Text);
                double.Parse(_tbHPixel.Text, CultureInfo.InvariantCulture);
                double.Parse(_tbVPixel.Text, CultureInfo.InvariantCulture);
            }
            catch (FormatException formatException)
            {
                // On any FormatException the user sees the message and the caller gets null, so
                // callers must check for null before sending a turn.
                MessageBox.Show(formatException.Message, "Error while parsing parameter values.");

                return null;
            }

            // The servo parameter is created only after every box has parsed, so bad input never
            // creates one.
            ITurnToParameter turnToParameter = _servo.CreateTurnToParameter(parameterType);

            // The combined type is tested before ITurnToParameterAngle, so an object implementing
            // both also gets the slope distance. Reordering would silently drop it.
            if (turnToParameter is ITurnToParameterAngleWithPositionServoFocus)
            {
                ITurnToParameterAngleWithPositionServoFocus parameter = (ITurnToParameterAngleWithPositionServoFocus)turnToParameter;
                parameter.Angles = new SphericalAngles(horizontal, vertical);
                parameter.SlopeDistance = slopeDistance;
            }
            else if (turnToParameter is ITurnToParameterAngle)
            {
                ITurnToParameterAngle parameter = (ITurnToParameterAngle)turnToParameter;
                parameter.Angles = new SphericalAngles(horizontal, vertical);
            }
            else if (turnToParameter is ITurnToParameterHorizontalAngle)
            {
                ITurnToParameterHorizontalAngle parameter = (ITurnToParameterHorizontalAngle)turnToParameter;
                parameter.HorizontalAngle = horizontal;
            }
            else if (turnToParameter is ITurnToParameterVerticalAngle)
            {
                ITurnToParameterVerticalAngle parameter = (ITurnToParameterVerticalAngle)turnToParameter;
                parameter.VerticalAngle = vertical;
            }
            else
            {
                // Only these four parameter interfaces are filled in; any other type the servo
                // supports throws here.
                throw new InvalidOperationException();
            }

            return turnToParameter;
        }

        /// <summary>
        /// Regenerates the parameter and returns it as text info.
        /// </summary>
        public string GetParameterInfo()
        {
            TurnToParameterType parameterType = (TurnToParameterType)_cbTurnToParameterType.SelectedItem;
            ITurnToParameter turnToParameter = _servo.CreateTurnToParameter(parameterType);

            // Checks against the same four interfaces as GetParameter, so both throw for the same
            // types.
            if (!(turnToParameter is ITurnToParameterAngleWithPositionServoFocus) &&
                !(turnToParameter is ITurnToParameterAngle) &&
                !(turnToParameter is ITurnToParameterHorizontalAngle) &&
                !(turnToParameter is ITurnToParameterVerticalAngle))
            {
                throw new InvalidOperationException();
            }

            return string.Empty;
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _tbHAngle.Text = Angle.Format(0);
            // Default vertical is Math.PI / 2, a quarter turn, shown in the degree format Angle is
            // built with.
            _tbVAngle.Text = Angle.Format(Math.PI/2);
            _tbSlopeDistance.Text = Units.Distances.Format(3);
            _tbHPixel.Text = "0";
            _tbVPixel.Text = "0";
        }

        /// <summary>
        /// Hide/Show the corresponding textboxes according to to selected
        /// turn to parameter type.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void _cbTurnToParameterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TurnToParameterType parameterType = (TurnToParameterType)_cbTurnToParameterType.SelectedItem;

            #region Hide all
            // Everything is hidden first so panels from the previous type never stay visible. A
            // type not matched below leaves all panels hidden.
            _panelAngles.Visible = false;
            _panelHAngle.Visible = false;
            _panelVAngle.Visible = false;
            _panelSlopeDistance.Visible = false;
            _panelPixels.Visible = false;
            _panelHPixel.Visible = false;
            _panelVPixel.Visible = false;
            #endregion
            if (parameterType == TurnToParameterType.AngleWithPositionServoFocus)
            {
                _panelAngles.Visible = true;
                _panelHAngle.Visible = true;
                _panelVAngle.Visible = true;
                _panelSlopeDistance.Visible = true;
            }
            else if (parameterType == TurnToParameterType.HorizontalAngle)
            {
                _panelAngles.Visible = true;
                _panelHAngle.Visible = true;
            }
            else if (parameterType == TurnToParameterType.VerticalAngle)
            {
                _panelAngles.Visible = true;
                _panelVAngle.Visible = true;
            }
            else if (parameterType == TurnToParameterType.Angle)
            {
                _panelAngles.Visible = true;
                _panelHAngle.Visible = true;
                _panelVAngle.Visible = true;
            }
            
        }

        /// <summary>
        /// Notify that a textbox has gotfocus, so that the main form would
        /// know which textbox the user is editing
        /// </summary>
        /// <param name="sender">The textbox that has gotfocus</param>
        /// <param name="e">Event</param>
        private void _tb_GotFocus(object sender, EventArgs e)
        {
            // The control itself is passed as sender, not the textbox that got focus.
            if (ParameterUpdateInfo != null) ParameterUpdateInfo(this, e);
        }

        public event EventHandler ParameterUpdateInfo;

        private ISsiServo _servo;

        private readonly UnitsAngle Angle = new UnitsAngle(Trimble.Ssi.Components.Core.Formats.UnitsAngle.AngleType.Deg, 4);
    }
}
