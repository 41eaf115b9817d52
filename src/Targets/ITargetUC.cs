namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    /// <summary>
    /// A target editor: tells whether the settings entered can be sent to the instrument.
    /// </summary>
    public interface ITargetUC
    {
        bool IsValid { get; }
    }
}
