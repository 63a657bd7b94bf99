/*
 * Abstract base for view models that show an actual value as a brush and a tooltip. Derived
 * classes change both through protected setters, which raise PropertyChanged only when the value
 * differs.
 */
using System.Windows;
using System.Windows.Media;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.Instrumentation
{
	public abstract class ActualValueVmBase : ViewModelBase
	{
		#region Member

		protected Brush m_fill;
		protected string m_toolTip;

		#endregion

		#region Construction

		public ActualValueVmBase()
		{
			// A new instance shows red until a derived class sets another fill.
			m_fill = Brushes.Red;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Sets the color of the actual value.
		/// </summary>
		public Brush Fill
		{
			get { return m_fill; }
			protected set
			{
				// Brushes are compared by reference, so a different brush object with the same
				// color still raises a notification.
				if (m_fill != value)
				{
					m_fill = value;
					OnPropertyChanged("Fill");
				}
			}
		}
		public virtual string ToolTip
		{
			get { return m_toolTip; }
			protected set
			{
				if (m_toolTip != value)
				{
					m_toolTip = value;
					OnPropertyChanged("ToolTip");
				}
			}
		}


		#endregion Public Properties

	}
}
