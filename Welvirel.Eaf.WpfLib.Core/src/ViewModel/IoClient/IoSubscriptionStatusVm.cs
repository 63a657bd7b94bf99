/*
 * Presents one subscription's health through three colored indicators: watchdog state, watchdog
 * visibility and item error count. The watchdog item is shown through an integer string edit view
 * model. Provider changes to WatchdogOk, ItemCountTotal or ItemCountError are turned into change
 * notifications for the matching background property.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;
using Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient;
using Welvirel.Eaf.Core;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.Core.Model.Notify;
using Welvirel.Eaf.Core.Model.IoClient;
using Welvirel.Eaf.WpfLib.Core.ViewModel;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient
{
	public class IoSubscriptionStatusVm : ViewModelBase
	{
		private IoSubscriptionStatusProviderIfc m_ioSubscriptionStatus;
		private IoItemStringEditVm<int> m_watchdogItem;

		public IoSubscriptionStatusVm(IoSubscriptionStatusProviderIfc ioSubscriptionStatusProvider)
		{
			m_ioSubscriptionStatus = ioSubscriptionStatusProvider;
			// The edit view model receives null as its subscription argument.
			m_watchdogItem = new IoItemStringEditVm<int>(ioSubscriptionStatusProvider.WatchdogItem, null);
			m_ioSubscriptionStatus.PropertyChanged += new PropertyChangedEventHandler(m_ioSubscriptionStatus_PropertyChanged);
		}

		public IoSubscriptionStatusProviderIfc IoSubscriptionStatusProvider
		{
			get { return m_ioSubscriptionStatus; }
		}

		public IoItemStringEditVm<int> WatchdogItem
		{
			get { return m_watchdogItem; }
		}

		public string Label
		{
            get { return m_ioSubscriptionStatus.Description; }
		}

		public Brush WatchdogBackground
		{
			get
			{
				// A missing provider or a false WatchdogOk both give the error brush.
				if (m_ioSubscriptionStatus != null && m_ioSubscriptionStatus.WatchdogOk)
				{
					return (Brush)FindResource("StatusOkBrush");
				}
				return (Brush)FindResource("StatusErrorBrush");
			}
		}

		public Visibility WatchdogVisibility
		{
			get
			{
				// Hidden rather than Collapsed, so the indicator keeps its layout space when there
				// is no watchdog item.
				if (m_ioSubscriptionStatus != null && m_ioSubscriptionStatus.WatchdogItem != null)
				{
					return Visibility.Visible;
				}
				return Visibility.Hidden;
			}
		}

		public Brush ItemCountBackground
		{
			get
			{
				if (m_ioSubscriptionStatus != null)
				{
					// For example, with 10 items in total, 0 errors is ok, 3 errors is a warning,
					// and 10 errors is an error. With 0 items and 0 errors the result is ok.
					if (m_ioSubscriptionStatus.ItemCountError == 0)
					{
						return (Brush)FindResource("StatusOkBrush");
					}
					else if(m_ioSubscriptionStatus.ItemCountError < m_ioSubscriptionStatus.ItemCountTotal)
					{
						return (Brush)FindResource("StatusWarningBrush");
					}
					else
					{
						return (Brush)FindResource("StatusErrorBrush");
					}
				}
				return (Brush) FindResource("StatusErrorBrush");
			}
		}

		void m_ioSubscriptionStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// WatchdogVisibility is never re-announced, so a watchdog item assigned later does not
			// update it.
			switch (e.PropertyName)
			{
				case "WatchdogOk":
					OnPropertyChanged("WatchdogBackground");
					break;
				case "ItemCountTotal":
				case "ItemCountError":
					OnPropertyChanged("ItemCountBackground");
					break;
			}
		}
	}
}
