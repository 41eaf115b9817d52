using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
	/// <summary>
	/// Base for power-source views; derived classes must pass a non-null power source and override
	/// UpdateControls to refresh themselves.
	/// </summary>
	internal class PowerSourceControl : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PowerSourceControl"/> class.
		/// </summary>
		/// <param name="powerSource">An instance of <see cref="IPowerSource"/>.</param>
		/// <exception cref="System.ArgumentNullException">Power source</exception>
		protected PowerSourceControl(IPowerSource powerSource)
		{
			if (powerSource == null)
				throw new ArgumentNullException("Power source");

			PowerSource = powerSource;
		}

		/// <summary>
		/// The private constructor leaves only the protected one that takes a power source for
		/// derived classes.
		/// </summary>
		private PowerSourceControl()
		{
			// Hide default constructor
		}

		/// <summary>
		/// Gets the <see cref="IPowerSource"/> instance.
		/// </summary>
		public IPowerSource PowerSource { get; private set; }

		/// <summary>
		/// Updates the controls.
		/// </summary>
		public virtual void UpdateControls()
		{
		}
	}
}
