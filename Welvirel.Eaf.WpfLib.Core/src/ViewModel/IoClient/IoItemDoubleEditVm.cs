/*
 * Edits the value of one IO item as a nullable double for a WPF binding, with optional min/max
 * limits and an optional extra value converter. Reading converts the item's engineering-unit value
 * to double and caches it. Writing clamps the value and converts it back through the view
 * converter and then the item's own converter. It then changes the type to TIoValueType and writes
 * it synchronously through the subscription. Any property change on the item clears the cached
 * value, tooltip and foreground, so each is rebuilt on the next read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Media;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model.IoClient;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient
{
	/// <summary>
	/// Viewmodel to edit the value of an IoItem as a double.
	/// </summary>
	public class IoItemDoubleEditVm<TIoValueType> : ViewModelBase, IDataErrorInfo
		where TIoValueType : struct
	{
		private ItemIfc m_ioItem;
		private SubscriptionIfc m_subscription;
		private IValueConverter m_valueConverter;
		private object m_valueConverterParameters;

		private Brush m_foreground;
		/// <summary>
		/// Wert der Io Komponente in umgerechneter Einheit.
		/// </summary>
		private double? m_valueDouble;
		private string m_toolTip;

		/// <summary>
		/// Without a subscription, reads still work but the ValueDouble setter never writes.
		/// </summary>
		public IoItemDoubleEditVm(ItemIfc ioItem, SubscriptionIfc subscription = null)
		{
			m_ioItem = ioItem;
			m_subscription = subscription;
			if(m_ioItem != null)
			{
				m_ioItem.PropertyChanged += new PropertyChangedEventHandler(IoItem_PropertyChanged);
				// SetValues also raises the change notifications for the three derived properties.
				SetValues();
			}
		}

		public void SetValueConverter(IValueConverter valueConverter, object valueConverterParameters)
		{
			m_valueConverter = valueConverter;
			m_valueConverterParameters = valueConverterParameters;
		}

		/// <summary>
		/// Falls back to defaultValue when no item is attached.
		/// </summary>
		public T GetValue<T>(T defaultValue)
		{
			if(m_ioItem != null)
			{
				return m_ioItem.GetValue<T>(defaultValue);
			}
			return defaultValue;
		}

		public ItemIfc IoItem 
		{
			get { return m_ioItem; }
			// The old item's handler is detached first, so a replaced item no longer triggers
			// resets on this instance.
			set
			{
				if (m_ioItem != null)
					m_ioItem.PropertyChanged -= new PropertyChangedEventHandler(IoItem_PropertyChanged);
				m_ioItem = value;
				if (m_ioItem != null)
					m_ioItem.PropertyChanged += new PropertyChangedEventHandler(IoItem_PropertyChanged);
				SetValues();
			}
		}
		public SubscriptionIfc Subscription
		{
			get { return m_subscription; }
			set 
			{ 
				m_subscription = value;
			}
		}
		/// <summary>
		/// Wert der Io Komponente in umgerechneter Einheit.
		/// </summary>
		public double? ValueDouble 
		{
			get 
			{
				// Null means not yet computed. SetValues assigns null through the setter to force
				// a fresh read here.
				if (!m_valueDouble.HasValue)
				{
					if (m_ioItem != null && m_ioItem.Value != null && m_ioItem.Value.Value != null)
					{
						if (m_valueConverter == null)
						{
							m_valueDouble = Convert.ToDouble(m_ioItem.EuValue);
						}
						else
						{
							// This path returns without storing the result, so it is converted
							// again on every read.
							return Convert.ToDouble(m_valueConverter.Convert(m_ioItem.EuValue, typeof(bool), m_valueConverterParameters, CultureInfo.CurrentCulture));
						}
					}
					// If the item or its value is missing, the property reads 0 rather than null.
					if (!m_valueDouble.HasValue)
					{
						m_valueDouble = 0;
					}
				}
				return m_valueDouble;
			}
			set
			{
				// A null value, a missing item or a missing subscription skips the write.
				// Execution still falls through to clearing the cache and notifying below.
				if (m_valueDouble != value && value != null && m_ioItem != null && m_subscription != null)
				{
					// Clamping example: with min 0 and max 100, a value of 120 is written as 100,
					// and -5 is written as 0.
					if (m_valueMin != null && value < m_valueMin)
					{
						value = m_valueMin.Value;
					}
					else if (m_valueMax != null && value > m_valueMax)
					{
						value = m_valueMax.Value;
					}

					object euValue;

					if (m_valueConverter == null)
					{
						euValue = value;
					}
					else
					{
						euValue = m_valueConverter.ConvertBack(value, m_ioItem.EuValue.GetType(), m_valueConverterParameters, CultureInfo.CurrentCulture);
					}
					object ioValue;
					if (m_ioItem.EuValueConverter == null)
					{
						ioValue = euValue;
					}
					else
					{
						ioValue = m_ioItem.EuValueConverter.ConvertBack(euValue, null, null, null);
					}
					// A failed type change or write is logged as a warning and not rethrown. The
					// binding then re-reads the item's current value below.
					try
					{
						TIoValueType typedValue = (TIoValueType) GenericHelper.ChangeType(typeof(TIoValueType), ioValue);
						m_subscription.WriteSynchronous(m_ioItem.ItemId, typedValue);
					}
					catch (Exception ex)
					{
						Logger.WriteWarning("Exception converting value: " + ex.Message);
					}
				}
				// The cache is always cleared, so the displayed value comes from the item rather
				// than from what was typed.
				m_valueDouble = null;
				OnPropertyChanged("ValueDouble");
			}
		}

		private double? m_valueMin;
		public double? ValueMin
		{
			get { return m_valueMin; }
			set { m_valueMin = value; }
		}

		private double? m_valueMax;
		public double? ValueMax
		{
			get { return m_valueMax; }
			set { m_valueMax = value; }
		}

		/// <summary>
		/// Kann angegeben werden. Wenn leer wird das Tooltip der IoKomponente angezeigt.
		/// </summary>
		public string ToolTip
		{
			get 
			{
				if (m_toolTip == null)
				{
					if (m_ioItem != null)
					{
						m_toolTip = m_ioItem.ToolTip;
					}
					else
					{
						m_toolTip = "Wert nicht vorhanden";
					}
				}
				return m_toolTip; 
			}
			set
			{
				if (m_toolTip != value)
				{
					m_toolTip = value;
					OnPropertyChanged("ToolTip");
				}
			}
		}

		public Brush Foreground
		{
			get
			{
				if (m_foreground == null)
				{
					// Foreground maps quality to color: no item or no value is gray, Good is
					// black, Bad is red, and any other quality is gray.
					if (m_ioItem == null || m_ioItem.Value == null)
					{
						m_foreground = Brushes.Gray;
					}
					else
					{
						switch (m_ioItem.Value.Quality)
						{
							case ValueQuality.Good:
								m_foreground = Brushes.Black;
								break;
							case ValueQuality.Bad:
								m_foreground = Brushes.Red;
								break;
							default:
								m_foreground = Brushes.Gray;
								break;
						}
					}
				}
				return m_foreground;
			}
			set
			{
				if (m_foreground != value)
				{
					m_foreground = value;
					OnPropertyChanged("Foreground");
				}
			}
		}

		#region IDataErrorInfo Members

		/// <summary>
		/// Checks the value read back from the item against the limits. For example, with min 10
		/// and an item value of 5, this returns the "not smaller than 10" message. Names other than
		/// "ValueDouble" return null, which WPF treats as valid.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				if (columnName == "ValueDouble")
				{
					double value = ValueDouble ?? 0;
					if (m_valueMin != null && value < m_valueMin)
					{
						return string.Format("Der Wert darf nicht kleiner als {0} sein.", m_valueMin.Value);
					}
					else if (m_valueMax != null && value > m_valueMax)
					{
						return string.Format("Der Wert darf nicht grösser als {0} sein.", m_valueMax.Value);
					}
				}
				return null;
			}
		}

		public string Error
		{
			get { return string.Empty; }
		}

		#endregion IDataErrorInfo Members


		#region Event Handling

		protected virtual void IoItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			SetValues();
		}

		#endregion

		#region Private
		/// <summary>
		/// Assigning null through each setter clears the cache and raises its notification. The
		/// getters then recompute lazily.
		/// </summary>
		private void SetValues()
		{
			ValueDouble = null;
			ToolTip = null;
			Foreground = null;
		}
		#endregion

	}
}
