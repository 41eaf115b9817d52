/*
 * Lets the user aim a servo instrument and cancel the turn. The constructor fills a drop-down with
 * the parameter types the servo reports. Choosing a type shows only the angle, distance and
 * feature panels that type and its supported features use. Clicking Turn to parses the visible
 * inputs into a parameter plus optional features and starts an asynchronous turn, whose outcome is
 * reported through the status display from the completion callback. The turn-to state handler is
 * attached on Load and detached in Dispose, and it mirrors the state into a read-only box on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Servo;

namespace Trimble.Ssi.SampleApp.Controls
{
  /// <summary>
  /// Fixes the base control's interface type to ISsiServo; the parameterless constructor passes no
  /// status display or servo to the base.
  /// </summary>
  class UCServoTotalStationBase : UCBase<ISsiServo>
  {
    public UCServoTotalStationBase() : base() { }
    protected UCServoTotalStationBase(IStatusDisplay status, ISsiServo servo) : base(status, servo) { }
  }
  class UCServoTotalStation : UCServoTotalStationBase
  {
    private IContainer components;
    private Label label1;
    private Label label2;
    private TextBox _tbHAngle;
    private TextBox _tbVAngle;
    private GroupBox groupBox1;
    private Button _btnTurnTo;
    private ErrorProvider _ErrorProvider;
    private Panel panel5;
    private Panel _panelSlopeDistance;
    private Panel _panelVAngle;
    private Panel _panelHAngle;
    private TextBox _tbSlopeDistance;
    private ComboBox _cbTurnToParameterType;
    private Panel _panelDualSpeed;
    private Panel _panelSpeed;
    private TextBox _tbVSpeed;
    private TextBox _tbSpeed;
    private TextBox _tbHSpeed;
    private Label labelVSpeed;
    private Label labelHSpeed;
    private Button buttonCancelTurnTo;
    private CheckBox checkBoxDualSpeed;
    private CheckBox checkBoxSpeed;
    private CheckBox checkBoxServoFocus;
    private Panel _panelSlopeDistanceObsolete;
    private TextBox _tbSlopeDistanceObsolete;
    private Label labelServoFocus;
    private Label labelTurnToState;
    private TextBox textBoxTurnToState;

    /// <summary>
    /// InitializeComponent must run first because it creates the combo box and wires its
    /// SelectedIndexChanged handler. Setting index 0 then fires that handler, which sets up panel
    /// visibility. If the servo lists no types, nothing is selected and the panels keep their
    /// designer visibility.
    /// </summary>
    public UCServoTotalStation(IStatusDisplay statusDisplay, ISsiServo servo)
      : base(statusDisplay, servo)
    {
      InitializeComponent();
      foreach (TurnToParameterType param in servo.ListSupportedTurnToParameterTypes())
      {
        _cbTurnToParameterType.Items.Add(param);
      }
      if (_cbTurnToParameterType.Items.Count > 0)
      {
        _cbTurnToParameterType.SelectedIndex = 0;
      }
    }

    private void InitializeComponent()
    {
      components = new Container();
      label1 = new Label();
      label2 = new Label();
      _tbHAngle = new TextBox();
      _tbVAngle = new TextBox();
      groupBox1 = new GroupBox();
      textBoxTurnToState = new TextBox();
      labelTurnToState = new Label();
      buttonCancelTurnTo = new Button();
      _cbTurnToParameterType = new ComboBox();
      panel5 = new Panel();
      _panelDualSpeed = new Panel();
      checkBoxDualSpeed = new CheckBox();
      labelVSpeed = new Label();
      _tbHSpeed = new TextBox();
      _tbVSpeed = new TextBox();
      labelHSpeed = new Label();
      _panelSpeed = new Panel();
      checkBoxSpeed = new CheckBox();
      _tbSpeed = new TextBox();
      _panelSlopeDistance = new Panel();
      checkBoxServoFocus = new CheckBox();
      _tbSlopeDistance = new TextBox();
      _panelSlopeDistanceObsolete = new Panel();
      _tbSlopeDistanceObsolete = new TextBox();
      labelServoFocus = new Label();
      _panelVAngle = new Panel();
      _panelHAngle = new Panel();
      _btnTurnTo = new Button();
      _ErrorProvider = new ErrorProvider(components);
      groupBox1.SuspendLayout();
      panel5.SuspendLayout();
      _panelDualSpeed.SuspendLayout();
      _panelSpeed.SuspendLayout();
      _panelSlopeDistance.SuspendLayout();
      _panelSlopeDistanceObsolete.SuspendLayout();
      _panelVAngle.SuspendLayout();
      _panelHAngle.SuspendLayout();
      ((ISupportInitialize) _ErrorProvider).BeginInit();
      SuspendLayout();
      // label1
      label1.AutoSize = true;
      label1.Location = new Point(7, 6);
      label1.Name = "label1";
      label1.Size = new Size(86, 13);
      label1.TabIndex = 1;
      label1.Text = "Horizontal angle:";
      // label2
      label2.AutoSize = true;
      label2.Location = new Point(7, 6);
      label2.Name = "label2";
      label2.Size = new Size(74, 13);
      label2.TabIndex = 2;
      label2.Text = "Vertical angle:";
      // _tbHAngle
      _tbHAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbHAngle.Location = new Point(104, 3);
      _tbHAngle.Name = "_tbHAngle";
      _tbHAngle.Size = new Size(128, 20);
      _tbHAngle.TabIndex = 3;
      // _tbVAngle
      _tbVAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbVAngle.Location = new Point(104, 3);
      _tbVAngle.Name = "_tbVAngle";
      _tbVAngle.Size = new Size(128, 20);
      _tbVAngle.TabIndex = 4;
      // groupBox1
      groupBox1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      groupBox1.Controls.Add(textBoxTurnToState);
      groupBox1.Controls.Add(labelTurnToState);
      groupBox1.Controls.Add(buttonCancelTurnTo);
      groupBox1.Controls.Add(_cbTurnToParameterType);
      groupBox1.Controls.Add(panel5);
      groupBox1.Controls.Add(_btnTurnTo);
      groupBox1.Location = new Point(0, 0);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(344, 358);
      groupBox1.TabIndex = 5;
      groupBox1.TabStop = false;
      groupBox1.Text = "Turn to";
      // textBoxTurnToState
      textBoxTurnToState.Location = new Point(250, 140);
      textBoxTurnToState.Name = "textBoxTurnToState";
      textBoxTurnToState.ReadOnly = true;
      textBoxTurnToState.Size = new Size(88, 20);
      textBoxTurnToState.TabIndex = 14;
      // labelTurnToState
      labelTurnToState.AutoSize = true;
      labelTurnToState.Location = new Point(250, 124);
      labelTurnToState.Name = "labelTurnToState";
      labelTurnToState.Size = new Size(73, 13);
      labelTurnToState.TabIndex = 13;
      labelTurnToState.Text = "TurnTo State:";
      // buttonCancelTurnTo
      buttonCancelTurnTo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      buttonCancelTurnTo.Location = new Point(247, 71);
      buttonCancelTurnTo.Name = "buttonCancelTurnTo";
      buttonCancelTurnTo.Size = new Size(91, 46);
      buttonCancelTurnTo.TabIndex = 12;
      buttonCancelTurnTo.Text = "Cancel";
      buttonCancelTurnTo.UseVisualStyleBackColor = true;
      buttonCancelTurnTo.Click += ButtonCancelTurnToOnClick;
      // _cbTurnToParameterType
      _cbTurnToParameterType.DisplayMember = "Name";
      _cbTurnToParameterType.DropDownStyle = ComboBoxStyle.DropDownList;
      _cbTurnToParameterType.FormattingEnabled = true;
      _cbTurnToParameterType.Location = new Point(9, 19);
      _cbTurnToParameterType.Name = "_cbTurnToParameterType";
      _cbTurnToParameterType.Size = new Size(235, 21);
      _cbTurnToParameterType.TabIndex = 11;
      _cbTurnToParameterType.SelectedIndexChanged += CbTurnToParameterTypeOnSelectedIndexChanged;
      // panel5
      panel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      panel5.Controls.Add(_panelDualSpeed);
      panel5.Controls.Add(_panelSpeed);
      panel5.Controls.Add(_panelSlopeDistance);
      panel5.Controls.Add(_panelSlopeDistanceObsolete);
      panel5.Controls.Add(_panelVAngle);
      panel5.Controls.Add(_panelHAngle);
      panel5.Location = new Point(9, 46);
      panel5.MinimumSize = new Size(235, 0);
      panel5.Name = "panel5";
      panel5.Size = new Size(235, 276);
      panel5.TabIndex = 10;
      // _panelDualSpeed
      _panelDualSpeed.Controls.Add(checkBoxDualSpeed);
      _panelDualSpeed.Controls.Add(labelVSpeed);
      _panelDualSpeed.Controls.Add(_tbHSpeed);
      _panelDualSpeed.Controls.Add(_tbVSpeed);
      _panelDualSpeed.Controls.Add(labelHSpeed);
      _panelDualSpeed.Dock = DockStyle.Top;
      _panelDualSpeed.Location = new Point(0, 151);
      _panelDualSpeed.Name = "_panelDualSpeed";
      _panelDualSpeed.Size = new Size(235, 60);
      _panelDualSpeed.TabIndex = 10;
      // checkBoxDualSpeed
      checkBoxDualSpeed.AutoSize = true;
      checkBoxDualSpeed.Location = new Point(10, 8);
      checkBoxDualSpeed.Name = "checkBoxDualSpeed";
      checkBoxDualSpeed.Size = new Size(15, 14);
      checkBoxDualSpeed.TabIndex = 19;
      checkBoxDualSpeed.UseVisualStyleBackColor = true;
      checkBoxDualSpeed.CheckedChanged += CheckBoxDualSpeedOnCheckedChanged;
      // labelVSpeed
      labelVSpeed.AutoSize = true;
      labelVSpeed.Location = new Point(26, 9);
      labelVSpeed.Name = "labelVSpeed";
      labelVSpeed.Size = new Size(79, 13);
      labelVSpeed.TabIndex = 18;
      labelVSpeed.Text = "Vertical Speed:";
      // _tbHSpeed
      _tbHSpeed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbHSpeed.Location = new Point(123, 32);
      _tbHSpeed.Name = "_tbHSpeed";
      _tbHSpeed.Size = new Size(109, 20);
      _tbHSpeed.TabIndex = 16;
      // _tbVSpeed
      _tbVSpeed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbVSpeed.Location = new Point(123, 6);
      _tbVSpeed.Name = "_tbVSpeed";
      _tbVSpeed.Size = new Size(109, 20);
      _tbVSpeed.TabIndex = 15;
      // labelHSpeed
      labelHSpeed.AutoSize = true;
      labelHSpeed.Location = new Point(26, 35);
      labelHSpeed.Name = "labelHSpeed";
      labelHSpeed.Size = new Size(91, 13);
      labelHSpeed.TabIndex = 1;
      labelHSpeed.Text = "Horizontal Speed:";
      // _panelSpeed
      _panelSpeed.Controls.Add(checkBoxSpeed);
      _panelSpeed.Controls.Add(_tbSpeed);
      _panelSpeed.Dock = DockStyle.Top;
      _panelSpeed.Location = new Point(0, 121);
      _panelSpeed.Name = "_panelSpeed";
      _panelSpeed.Size = new Size(235, 30);
      _panelSpeed.TabIndex = 9;
      // checkBoxSpeed
      checkBoxSpeed.AutoSize = true;
      checkBoxSpeed.Location = new Point(10, 7);
      checkBoxSpeed.Name = "checkBoxSpeed";
      checkBoxSpeed.Size = new Size(60, 17);
      checkBoxSpeed.TabIndex = 15;
      checkBoxSpeed.Text = "Speed:";
      checkBoxSpeed.UseVisualStyleBackColor = true;
      checkBoxSpeed.CheckedChanged += CheckBoxSpeedOnCheckedChanged;
      // _tbSpeed
      _tbSpeed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbSpeed.Location = new Point(123, 4);
      _tbSpeed.Name = "_tbSpeed";
      _tbSpeed.Size = new Size(109, 20);
      _tbSpeed.TabIndex = 14;
      // _panelSlopeDistance
      _panelSlopeDistance.Controls.Add(checkBoxServoFocus);
      _panelSlopeDistance.Controls.Add(_tbSlopeDistance);
      _panelSlopeDistance.Dock = DockStyle.Top;
      _panelSlopeDistance.Location = new Point(0, 91);
      _panelSlopeDistance.Name = "_panelSlopeDistance";
      _panelSlopeDistance.Size = new Size(235, 30);
      _panelSlopeDistance.TabIndex = 6;
      // checkBoxServoFocus
      checkBoxServoFocus.AutoSize = true;
      checkBoxServoFocus.Location = new Point(10, 7);
      checkBoxServoFocus.Name = "checkBoxServoFocus";
      checkBoxServoFocus.Size = new Size(101, 17);
      checkBoxServoFocus.TabIndex = 13;
      checkBoxServoFocus.Text = "Slope Distance:";
      checkBoxServoFocus.UseVisualStyleBackColor = true;
      checkBoxServoFocus.CheckedChanged += CheckBoxServoFocusOnCheckedChanged;
      // _tbSlopeDistance
      _tbSlopeDistance.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbSlopeDistance.Location = new Point(123, 3);
      _tbSlopeDistance.Name = "_tbSlopeDistance";
      _tbSlopeDistance.Size = new Size(109, 20);
      _tbSlopeDistance.TabIndex = 12;
      // _panelSlopeDistanceObsolete
      _panelSlopeDistanceObsolete.Controls.Add(_tbSlopeDistanceObsolete);
      _panelSlopeDistanceObsolete.Controls.Add(labelServoFocus);
      _panelSlopeDistanceObsolete.Dock = DockStyle.Top;
      _panelSlopeDistanceObsolete.Location = new Point(0, 62);
      _panelSlopeDistanceObsolete.Name = "_panelSlopeDistanceObsolete";
      _panelSlopeDistanceObsolete.Size = new Size(235, 29);
      _panelSlopeDistanceObsolete.TabIndex = 11;
      // _tbSlopeDistanceObsolete
      _tbSlopeDistanceObsolete.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _tbSlopeDistanceObsolete.Location = new Point(104, 3);
      _tbSlopeDistanceObsolete.Name = "_tbSlopeDistanceObsolete";
      _tbSlopeDistanceObsolete.Size = new Size(128, 20);
      _tbSlopeDistanceObsolete.TabIndex = 14;
      // labelServoFocus
      labelServoFocus.AutoSize = true;
      labelServoFocus.Location = new Point(7, 6);
      labelServoFocus.Name = "labelServoFocus";
      labelServoFocus.Size = new Size(82, 13);
      labelServoFocus.TabIndex = 3;
      labelServoFocus.Text = "Slope Distance:";
      // _panelVAngle
      _panelVAngle.Controls.Add(_tbVAngle);
      _panelVAngle.Controls.Add(label2);
      _panelVAngle.Dock = DockStyle.Top;
      _panelVAngle.Location = new Point(0, 31);
      _panelVAngle.Name = "_panelVAngle";
      _panelVAngle.Size = new Size(235, 31);
      _panelVAngle.TabIndex = 7;
      // _panelHAngle
      _panelHAngle.Controls.Add(label1);
      _panelHAngle.Controls.Add(_tbHAngle);
      _panelHAngle.Dock = DockStyle.Top;
      _panelHAngle.Location = new Point(0, 0);
      _panelHAngle.Name = "_panelHAngle";
      _panelHAngle.Size = new Size(235, 31);
      _panelHAngle.TabIndex = 8;
      // _btnTurnTo
      _btnTurnTo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      _btnTurnTo.Location = new Point(247, 19);
      _btnTurnTo.Name = "_btnTurnTo";
      _btnTurnTo.Size = new Size(91, 46);
      _btnTurnTo.TabIndex = 5;
      _btnTurnTo.Text = "Turn to";
      _btnTurnTo.UseVisualStyleBackColor = true;
      _btnTurnTo.Click += ButtonTurnToOnClick;
      // _ErrorProvider
      _ErrorProvider.ContainerControl = this;
      // UCServoTotalStation
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(groupBox1);
      Name = "UCServoTotalStation";
      Size = new Size(354, 423);
      Load += UCServoTotalStationOnLoad;
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      panel5.ResumeLayout(false);
      _panelDualSpeed.ResumeLayout(false);
      _panelDualSpeed.PerformLayout();
      _panelSpeed.ResumeLayout(false);
      _panelSpeed.PerformLayout();
      _panelSlopeDistance.ResumeLayout(false);
      _panelSlopeDistance.PerformLayout();
      _panelSlopeDistanceObsolete.ResumeLayout(false);
      _panelSlopeDistanceObsolete.PerformLayout();
      _panelVAngle.ResumeLayout(false);
      _panelVAngle.PerformLayout();
      _panelHAngle.ResumeLayout(false);
      _panelHAngle.PerformLayout();
      ((ISupportInitialize) _ErrorProvider).EndInit();
      ResumeLayout(false);
    }

    /// <summary>
    /// Formats and parses text in degrees for both angles and speeds: Format turns an internal
    /// value into display text and Parse turns text back.
    /// </summary>
    private readonly UnitsAngle _angleDegrees = new UnitsAngle(UnitsAngle.AngleType.Deg, 4);

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Detaches the handler attached in Load so the servo no longer calls into a disposed
        // control.
        _Interface.TurnToStateChanged -= OnTurnToStateChanged;
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void UCServoTotalStationOnLoad(object sender, EventArgs e)
    {
      // Attaches before reading the current state, so a change that happens right after the read
      // still updates the box.
      _Interface.TurnToStateChanged += OnTurnToStateChanged;

      textBoxTurnToState.Text = _Interface.TurnToState.ToString();

      if (_Interface != null)
      {
        // Default inputs: the angle values 0 and π/2 go through the degree formatter, and the
        // distances 3.0 and speeds 0.1 go through their formatters.
        _tbHAngle.Text = _angleDegrees.Format(0.0);
        _tbVAngle.Text = _angleDegrees.Format(Math.PI/2.0);
        _tbSlopeDistance.Text = Units.Distances.Format(3.0);
        _tbSlopeDistanceObsolete.Text = Units.Distances.Format(3.0);
        _tbSpeed.Text = _angleDegrees.Format(0.1);
        _tbHSpeed.Text = _angleDegrees.Format(0.1);
        _tbVSpeed.Text = _angleDegrees.Format(0.1);
      }
    }
    
    private void OnTurnToStateChanged(object sender, TurnToStateChangedEventArgs e)
    {
      // The servo may raise this event on a worker thread. The method re-invokes itself on the UI
      // thread and returns, so the text box is only touched there.
      if (this.InvokeRequired)
      {
        Invoke(new Action<object, TurnToStateChangedEventArgs>(OnTurnToStateChanged), new[] {sender, e});
        return;
      }

      textBoxTurnToState.Text = e.TurnToState.ToString();
    }

    private void ButtonTurnToOnClick(object sender, EventArgs e)
    {
      // A null result means a message box has already explained the parse or range error.
      ITurnToParameter parameter = CreateParameterFromUI();
      if (parameter == null)
      {
        return;
      }

      List<ITurnToFeature> features;
      try
      {
        // ToList runs the lazy iterator now, so a FormatException from a speed or distance box is
        // caught here rather than escaping later when the features are enumerated.
        features = CreateFeaturesFromUI().ToList();
      }
      catch (FormatException exception)
      {
        MessageBox.Show(exception.Message, "Error while parsing parameter values.");
        return;
      }

      _Status.SetOperationBegin("Turning instrument");
      // Returns at once; TurnToCompleted reports success or failure when the instrument finishes.
      _Interface.BeginTurnTo(new TurnToSettings(parameter, features), TurnToCompleted);
    }

    private ITurnToParameter CreateParameterFromUI()
    {
      TurnToParameterType parameterType = (TurnToParameterType) _cbTurnToParameterType.SelectedItem;
      SphericalAngles angles;
      double slopeDistance;
      try
      {
        double horizontalAngle = _angleDegrees.Parse(_tbHAngle.Text);
        double verticalAngle = _angleDegrees.Parse(_tbVAngle.Text);
        angles = new SphericalAngles(horizontalAngle, verticalAngle);

        // The box for the AngleWithPositionServoFocus distance is parsed for every parameter type,
        // so its text must be valid even while its panel is hidden.
        slopeDistance = Units.Distances.Parse(_tbSlopeDistanceObsolete.Text);
      }
      catch (FormatException exception)
      {
        MessageBox.Show(exception.Message, "Error while parsing parameter values.");
        return null;
      }

      // The servo creates the parameter object. Its setters may throw ArgumentOutOfRangeException
      // for values the instrument rejects. A type not named in the switch is returned without
      // values set.
      ITurnToParameter parameter = _Interface.CreateTurnToParameter(parameterType);
      try
      {
        switch (parameter.Type)
        {
          case TurnToParameterType.Angle:
            ((ITurnToParameterAngle) parameter).Angles = angles;
            break;
          case TurnToParameterType.HorizontalAngle:
            ((ITurnToParameterHorizontalAngle) parameter).HorizontalAngle = angles.HorizontalAngle;
            break;
          case TurnToParameterType.VerticalAngle:
            ((ITurnToParameterVerticalAngle) parameter).VerticalAngle = angles.VerticalAngle;
            break;
          case TurnToParameterType.AngleWithPositionServoFocus:
            ((ITurnToParameterAngleWithPositionServoFocus) parameter).Angles = angles;
            ((ITurnToParameterAngleWithPositionServoFocus) parameter).SlopeDistance = slopeDistance;
            break;  
        }
      }
      catch (ArgumentOutOfRangeException exception)
      {
        MessageBox.Show(exception.Message, "Invalid Values");
        return null;
      }
      return parameter;
    }

    private IEnumerable<ITurnToFeature> CreateFeaturesFromUI()
    {
      // A feature is added only if its panel is visible, meaning the current parameter type
      // supports it, and its box is ticked. Parse errors surface as FormatException to the caller.
      if (_panelSpeed.Visible && checkBoxSpeed.Checked)
      {
        ITurnToFeatureSpeed speedFeature =
            (ITurnToFeatureSpeed)_Interface.CreateTurnToFeature(TurnToFeatureType.Speed);
        speedFeature.Speed = _angleDegrees.Parse(_tbSpeed.Text);
        yield return speedFeature;
      }
      if (_panelDualSpeed.Visible && checkBoxDualSpeed.Checked)
      {
        ITurnToFeatureDualSpeed dualSpeedFeature =
            (ITurnToFeatureDualSpeed)_Interface.CreateTurnToFeature(TurnToFeatureType.DualSpeed);
        dualSpeedFeature.HorizontalAngleSpeed = _angleDegrees.Parse(_tbHSpeed.Text);
        dualSpeedFeature.VerticalAngleSpeed = _angleDegrees.Parse(_tbVSpeed.Text);
        yield return dualSpeedFeature;
      }
      if (_panelSlopeDistance.Visible && checkBoxServoFocus.Checked)
      {
        ITurnToFeatureServoFocus servoFocusFeature = 
            (ITurnToFeatureServoFocus)_Interface.CreateTurnToFeature(TurnToFeatureType.ServoFocus);
        servoFocusFeature.SlopeDistance = Units.Distances.Parse(_tbSlopeDistance.Text);
        yield return servoFocusFeature;
      }
    }

    /// <summary>
    /// EndTurnTo rethrows any failure of the asynchronous turn, so both outcomes reach the status
    /// display from here.
    /// </summary>
    private void TurnToCompleted(IAsyncResult ar)
    {
      try
      {
        _Interface.EndTurnTo(ar);
        _Status.SetOperationSuccess("Turn to");
      }
      catch (Exception ex)
      {
        _Status.SetOperationFail("Turn to", ex);
      }
    }

    private void CbTurnToParameterTypeOnSelectedIndexChanged(object sender, EventArgs e)
    {
      TurnToParameterType parameterType = (TurnToParameterType) _cbTurnToParameterType.SelectedItem;

      // Hides the three parameter panels first, then shows only those the selected type reads:
      // horizontal and vertical angles for Angle, plus the distance for
      // AngleWithPositionServoFocus.
      _panelSlopeDistanceObsolete.Visible = false;
      _panelHAngle.Visible = false;
      _panelVAngle.Visible = false;

      if (parameterType == TurnToParameterType.HorizontalAngle)
      {
        _panelHAngle.Visible = true;
      }
      else if (parameterType == TurnToParameterType.VerticalAngle)
      {
        _panelVAngle.Visible = true;
      }
      else if (parameterType == TurnToParameterType.Angle)
      {
        _panelHAngle.Visible = true;
        _panelVAngle.Visible = true;
      }
      else if (parameterType == TurnToParameterType.AngleWithPositionServoFocus)
      {
        _panelSlopeDistanceObsolete.Visible = true;
        _panelHAngle.Visible = true;
        _panelVAngle.Visible = true;
      }

      // Feature panels follow the servo's supported features for this parameter type. Hiding a
      // panel also drops its feature from CreateFeaturesFromUI even if its box stays ticked.
      IList<TurnToFeatureType> featureTypes = _Interface.ListSupportedTurnToFeatureTypes(parameterType).ToList();
      _panelDualSpeed.Visible = featureTypes.Contains(TurnToFeatureType.DualSpeed);
      _panelSlopeDistance.Visible = featureTypes.Contains(TurnToFeatureType.ServoFocus);
      _panelSpeed.Visible = featureTypes.Contains(TurnToFeatureType.Speed);
    }

    private void ButtonCancelTurnToOnClick(object sender, EventArgs e)
    {
      _Status.SetOperationBegin("Cancel turn to");
      // Cancels asynchronously; OnCancelTurnToCompleted reports the result.
      _Interface.BeginCancelTurnTo(OnCancelTurnToCompleted);
    }

    private void OnCancelTurnToCompleted(IAsyncResult ar)
    {
      try
      {
        // Rethrows any cancel failure so the catch below reports it instead of it being lost.
        _Interface.EndCancelTurnTo(ar);
        _Status.SetOperationSuccess("Cancel turn to");
      }
      catch (Exception ex)
      {
        _Status.SetOperationFail("Cancel turn to", ex);
      }
    }

    private void CheckBoxServoFocusOnCheckedChanged(object sender, EventArgs e)
    {
      // The distance box is editable only while its feature is ticked.
      _tbSlopeDistance.Enabled = checkBoxServoFocus.Checked;
    }

    private void CheckBoxSpeedOnCheckedChanged(object sender, EventArgs e)
    {
      _tbSpeed.Enabled = checkBoxSpeed.Checked;
    }

    private void CheckBoxDualSpeedOnCheckedChanged(object sender, EventArgs e)
    {
      // Both speed boxes share the one dual-speed check box.
      _tbVSpeed.Enabled = _tbHSpeed.Enabled = checkBoxDualSpeed.Checked;
    }
  }
}
