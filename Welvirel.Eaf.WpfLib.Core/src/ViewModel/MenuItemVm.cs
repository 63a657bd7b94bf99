/*
 * Menu or toolbar entry with a notifying header, optional child entries, a command, an icon and a
 * checked state. Assigning a child collection makes this entry the parent of each child. Assigning
 * a command moves the handler for the command's IsEnabled changes to the new command and calls the
 * OnEnabledChanged hook. Derived classes override that hook to react to enablement.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Welvirel.Eaf.Core.Model.Notify;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
	/// <summary>
	/// Menüeintrag in einem Menü mit thumbnail für Toolbars.
	/// </summary>
	public class MenuItemVm : ViewModelBase, MenuItemVmIfc
	{
		private NotifyIfc<string> m_header;
		protected ObservableCollection<MenuItemVmIfc> m_childMenuItems;
		protected MenuItemVmIfc m_parent;
		protected CommandViewModelIfc m_command;
		protected BitmapImage m_icon;
		protected bool m_isCheckable;
		protected bool m_isChecked;
		protected Visibility m_visibility;

		public MenuItemVm(string headerText)
		{
			// A plain header text is wrapped in a NotifyBase, so both constructors expose the same
			// Header type.
			m_header = new NotifyBase<string>(headerText);
		}
		public MenuItemVm(NotifyIfc<string> header)
		{
			m_header = header;
		}

		#region MenuItemVmIfc Members

		public NotifyIfc<string> Header
		{
			get { return m_header; }
		}

		public ObservableCollection<MenuItemVmIfc> ChildMenuItems
		{
			get
			{
				// Created on first read, so an entry with no children returns an empty collection
				// rather than null.
				if (m_childMenuItems == null)
				{
					m_childMenuItems = new ObservableCollection<MenuItemVmIfc>();
				}
				return m_childMenuItems;
			}
			set
			{
				m_childMenuItems = value;
				// Each child must be a MenuItemVm here, because the loop variable is that concrete
				// type.
				foreach(MenuItemVm item in m_childMenuItems)
				{
					item.Parent = this;
				}
			}
		}
		public MenuItemVmIfc Parent
		{
			get { return m_parent; }
			protected set { m_parent = value; }
		}
		public CommandViewModelIfc Command
		{
			get
			{
				return m_command;
			}
			set
			{
				if (m_command != value)
				{
					if (m_command != null)
						m_command.IsEnabled.PropertyChanged -= new PropertyChangedEventHandler(IsEnabled_PropertyChanged);
					m_command = value;
					if (m_command != null)
						m_command.IsEnabled.PropertyChanged += new PropertyChangedEventHandler(IsEnabled_PropertyChanged);
					// Called on every change of command, including to null, so derived state
					// follows even before IsEnabled itself changes.
					OnEnabledChanged();
					OnPropertyChanged("Command");
				}
			}
		}

		void IsEnabled_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnEnabledChanged();
		}

		protected virtual void OnEnabledChanged()
		{
		}

		public virtual BitmapImage Icon
		{
			get { return m_icon; }
			set { m_icon = value; }
		}

		public virtual bool IsCheckable
		{
			get { return m_isCheckable; }
			set { m_isCheckable = value; }
		}
		/// <summary>
		/// The tooltip is always the current header text.
		/// </summary>
		public virtual string ToolTip
		{
			get  { return m_header.Value; }
		}

		public NotifyIfc<bool> IsEnabled
		{
			get { return m_command.IsEnabled; }
		}

		public virtual bool IsChecked
		{
			get { return m_isChecked; }
			set
			{
				if (m_isChecked != value)
				{
					m_isChecked = value;
					OnPropertyChanged("IsChecked");
				}
			}
		}

		public virtual Visibility Visibility
		{
			// With no assignment, the value is the enum default, Visibility.Visible.
			get { return m_visibility; }
			set
			{
				if (m_visibility != value)
				{
					m_visibility = value;
					OnPropertyChanged("Visibility");
				}
			}
		}
		#endregion

	}
}
