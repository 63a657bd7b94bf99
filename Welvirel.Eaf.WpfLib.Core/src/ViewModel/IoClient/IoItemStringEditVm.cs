/*
 * Presents one I/O item as editable text with a tooltip and a color based on quality, and writes
 * edited text back through a subscription. Each display property caches its value and rebuilds it
 * lazily after SetValues resets the caches to null. That reset happens at construction, when an
 * item is assigned and on every PropertyChanged from the item. Written text passes through an optional view converter,
 * then the item's own EuValueConverter, then a change to TIoValueType, before a synchronous write.
 * Without a subscription, an edit only changes the displayed text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model.IoClient;
using Welvirel.Eaf.Core.Diagnostics;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient
{
  public class IoItemStringEditVm<TIoValueType> : ViewModelBase where TIoValueType : struct
  {
    #region Private members
    ItemIfc m_ioItem;
    SubscriptionIfc m_subscription;
    /// <summary>
    /// Optional converter between the engineering value and its text; m_valueConverterParameters is
    /// handed to it unchanged on every call.
    /// </summary>
    IValueConverter m_valueConverter;
    object m_valueConverterParameters;

    Brush m_foreground;
    string m_toolTip;
    string m_valueString;
    #endregion

    #region Constructor
    /// <summary>
    /// With a null item no handler is attached, and the properties fall back to empty text, a
    /// placeholder tooltip and gray.
    /// </summary>
    public IoItemStringEditVm(ItemIfc ioItem, SubscriptionIfc subscription = null)
    {
      m_ioItem = ioItem;
      m_subscription = subscription;

      if (m_ioItem != null)
      {
        m_ioItem.PropertyChanged += IoItem_PropertyChanged;

        SetValues();
      }
    }

    /// <summary>
    /// Stores the converter without clearing the cached text, so text built before this call stays
    /// until the next reset.
    /// </summary>
    public void SetValueConverter(IValueConverter valueConverter, object valueConverterParameters)
    {
      m_valueConverter = valueConverter;
      m_valueConverterParameters = valueConverterParameters;
    }
    #endregion

    #region Properties
    public T GetValue<T>(T defaultValue)
    {
      if (m_ioItem != null)
        return m_ioItem.GetValue(defaultValue);
      else
        return defaultValue;
    }

    public ItemIfc IoItem
    {
      get { return m_ioItem; }
      set
      {
        if (m_ioItem != null)
          m_ioItem.PropertyChanged -= IoItem_PropertyChanged;
        m_ioItem = value;
        if (m_ioItem != null)
          m_ioItem.PropertyChanged += IoItem_PropertyChanged;
        SetValues();
      }
    }

    public SubscriptionIfc Subscription
    {
      get { return m_subscription; }
      set { m_subscription = value; }
    }

    public string ValueString
    {
      get
      {
        // A null cache means the text is stale; the first read after a reset rebuilds it from
        // EuValue.
        if (m_valueString == null)
        {
          // A missing item, value or inner value gives empty text instead of a conversion.
          if (m_ioItem != null && m_ioItem.Value != null && m_ioItem.Value.Value != null)
          {
            if (m_valueConverter == null)
              m_valueString = m_ioItem.EuValue.ToString();
            else
              m_valueString = (string)m_valueConverter.Convert(m_ioItem.EuValue, typeof(bool), m_valueConverterParameters, CultureInfo.CurrentCulture);
          }
          else
            m_valueString = string.Empty;
        }

        return m_valueString;
      }
      set
      {
        // Equal text is ignored, so the null assignments from SetValues raise nothing when the
        // cache is already empty.
        if (m_valueString != value)
        {
          m_valueString = value;

          // Null comes only from a reset and never triggers a write; it just clears the cache.
          if (m_valueString != null && m_ioItem != null && m_subscription != null)
          {
            object valueConverted;
            // ConvertBack is asked for the runtime type of the current EuValue, so this path
            // expects EuValue to be present.
            if (m_valueConverter == null)
              valueConverted = value;
            else
              valueConverted = m_valueConverter.ConvertBack(value, m_ioItem.EuValue.GetType(), m_valueConverterParameters, CultureInfo.CurrentCulture);

            object valueToWrite;
            // The item's own converter maps the engineering value back before the write; it
            // receives null for the target type, the parameter and the culture.
            if (m_ioItem.EuValueConverter == null)
              valueToWrite = valueConverted;
            else
              valueToWrite = m_ioItem.EuValueConverter.ConvertBack(valueConverted, null, null, null);

            // Conversion and write failures are logged as warnings and swallowed; the edited text
            // stays displayed even when nothing was written.
            try
            {
              TIoValueType valueStructConverted = (TIoValueType)GenericHelper.ChangeType(typeof(TIoValueType), valueToWrite);
              m_subscription.WriteSynchronous(m_ioItem.ItemId, valueStructConverted);
            }
            catch (Exception exc)
            {
              Logger.WriteWarning("Exception converting value: " + exc.Message);
            }
          }

          // Raised for edits and for resets alike, so a reset makes the binding re-read and
          // triggers the lazy rebuild.
          OnPropertyChanged("ValueString");
        }
      }
    }

    public string ToolTip
    {
      get
      {
        // Taken from the item once per reset; without an item a fixed placeholder text is shown.
        if (m_toolTip == null)
        {
          if (m_ioItem != null)
            m_toolTip = m_ioItem.ToolTip;
          else
            m_toolTip = "Wert nicht vorhanden";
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
        // Good quality shows black, Bad shows red, and any other quality or a missing item or
        // value shows gray.
        if (m_foreground == null)
        {
          if (m_ioItem == null || m_ioItem.Value == null)
            m_foreground = Brushes.Gray;
          else
            switch (m_ioItem.Value.Quality)
            {
              case ValueQuality.Good: m_foreground = Brushes.Black; break;
              case ValueQuality.Bad: m_foreground = Brushes.Red; break;
              default: m_foreground = Brushes.Gray; break;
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
    #endregion

    #region Event handler
    /// <summary>
    /// Every property change on the item resets all three caches; overrides extend this to refresh
    /// their own properties.
    /// </summary>
    protected virtual void IoItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      SetValues();
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Assigning null through the setters clears each cache and raises a notification only where a
    /// value had been cached.
    /// </summary>
    private void SetValues()
    {
      ValueString = null;
      ToolTip = null;
      Foreground = null;
    }
    #endregion
  }
}
