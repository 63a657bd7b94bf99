/*
 * Wraps one IO status provider for display as a description, status, text and colored background.
 * Status and background are cached on first read. The cache is dropped whenever the provider
 * reports a "Status" change, and listeners are then told to read again.
 */
using System.Windows.Media;
using System.Windows;
using System.ComponentModel;
using Welvirel.Eaf.Core.Model;
using Welvirel.Eaf.Core.Model.IoClient;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using System.Windows.Controls;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient
{
	public class IoGeneralStatusVm : ViewModelBase
	{
        private IoStatusProviderIfc m_ioStatusProvider;
		private StatusEnum m_status;
		private Brush m_statusBackground;
		private string m_statusText;

		public IoGeneralStatusVm(IoStatusProviderIfc ioStatusStatusProvider)
		{
			m_ioStatusProvider = ioStatusStatusProvider;
			m_ioStatusProvider.PropertyChanged += new PropertyChangedEventHandler(StatusProvider_PropertyChanged);
			m_status = StatusEnum.None;
		}
		public IoStatusProviderIfc StatusProvider
		{
			get { return m_ioStatusProvider; }
		}

		public string Description
		{
			get { return m_ioStatusProvider.Description; }
		}

		public StatusEnum Status
		{
			get 
			{
				// None means nothing is cached, so a provider that itself reports None is asked
				// again on every read.
				if (m_status == StatusEnum.None)
				{
					m_status = m_ioStatusProvider.Status;
				}	
				return m_status; 
			}
		}

		public Brush StatusBackground 
		{
			get 
			{
				if (m_statusBackground == null)
				{
					// This reads the provider's status directly rather than the cached m_status.
					// Every value other than Ok and Warning, None included, maps to the error
					// brush.
					switch (m_ioStatusProvider.Status)
					{
						case StatusEnum.Ok:
							m_statusBackground = (Brush)FindResource("StatusOkBrush");
							break;
						case StatusEnum.Warning:
							m_statusBackground = (Brush)FindResource("StatusWarningBrush");
							break;
						default:
							m_statusBackground = (Brush)FindResource("StatusErrorBrush");
							break;
					}
				}
				return m_statusBackground; 
			}
		}
		public string StatusText
		{
			get { return m_ioStatusProvider.StatusText; }
		}
		public string StatusTextLong
		{
			get { return m_ioStatusProvider.StatusTextLong; }
		}


		private void StatusProvider_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only "Status" changes are forwarded. Description and the status text getters pass
			// straight through, so changes to them are not announced here.
			switch (e.PropertyName)
			{
				case "Status":
					InvalidateStatus();
					break;
			}
		}

		private void InvalidateStatus()
		{
			m_status = StatusEnum.None;
			m_statusBackground = null; 
			m_statusText = string.Empty;
			OnPropertyChanged("Status");
			OnPropertyChanged("StatusBackground");
			OnPropertyChanged("StatusText");
		}
	}
}
