/*
 * Shows one bit of an integer I/O item as an alarm indicator. BitToStringConverter supplies the
 * text. Whether the bit is set selects TrueState or FalseState, and that state picks a status
 * brush and whether the element is hidden. The int type argument means edited values are written
 * as int. Each item change first resets the base caches and then announces Value, Background and
 * Visibility, so that bindings re-read them.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using System.Windows;
using System.Windows.Media;

using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model.IoClient;
using Welvirel.Eaf.WpfLib.Core.ValueConverters;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient
{
  public class AlarmBitIoItemVm : IoItemStringEditVm<int>
  {
    #region Public enums
    /// <summary>
    /// Hidden and Inactive both draw with the inactive brush; only Hidden affects Visibility.
    /// </summary>
    public enum State : int
    {
      Hidden = 0,
      Inactive = 1,
      Ok = 2,
      Warning = 3,
      Error = 4,
    }
    #endregion

    #region Private members
    private byte m_bitNumber;
    private State m_falseState;
    private State m_trueState;
    #endregion

    #region Constructor
    public AlarmBitIoItemVm(ItemIfc ioItem, byte bitNumber, string falseString, string trueString) :
      base(ioItem)
    {
      m_bitNumber = bitNumber;
      // By default a clear bit means Ok and a set bit means Error.
      m_falseState = State.Ok;
      m_trueState = State.Error;

      // The bit number and the two texts are packed into one parameter joined by "|", so bit 3
      // with "Off" and "On" gives "3|Off|On"; invariant culture keeps the number free of culture
      // formatting.
      SetValueConverter(new BitToStringConverter(), string.Join("|", bitNumber.ToString(CultureInfo.InvariantCulture), falseString, trueString));
    }
    #endregion

    #region Properties
    /// <summary>
    /// Changing FalseState or TrueState raises no notification, so bound Background and Visibility
    /// update only on the next item change.
    /// </summary>
    public State FalseState
    {
      get { return m_falseState; }
      set { m_falseState = value; }
    }

    public State TrueState
    {
      get { return m_trueState; }
      set { m_trueState = value; }
    }

    public bool Value
    {
      get
      {
        // Any failure, such as a missing item or value or one that does not convert to int, reads
        // as a clear bit.
        try { return BitHelper.IsSet(Convert.ToInt32(IoItem.Value.Value, CultureInfo.InvariantCulture), m_bitNumber); }
        catch { return false; }
      }
    }

    public Brush Background
    {
      get
      {
        // Brushes are looked up as resources by key on every read; states without their own case
        // fall to the inactive brush.
        switch (Value ? TrueState : FalseState)
        {
          case State.Ok: return (Brush)FindResource("StatusOkBrush");
          case State.Warning: return (Brush)FindResource("StatusWarningBrush");
          case State.Error: return (Brush)FindResource("StatusErrorBrush");
          default: return (Brush)FindResource("StatusInactiveBrush");
        }
      }
    }

    public Visibility Visibility
    {
      get
      {
        bool bitIsSet;
        // The same bit test as Value, with the same fallback to false.
        try { bitIsSet = BitHelper.IsSet(Convert.ToInt32(IoItem.Value.Value, CultureInfo.InvariantCulture), m_bitNumber); }
        catch { bitIsSet = false; }

        switch (bitIsSet ? TrueState : FalseState)
        {
          case State.Hidden: return Visibility.Hidden;
          default: return Visibility.Visible;
        }
      }
    }
    #endregion

    #region Event handler
    protected override void IoItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The base runs first, so the text, tooltip and foreground caches are reset before the extra
      // notifications go out.
      base.IoItem_PropertyChanged(sender, e);

      OnPropertyChanged("Value");
      OnPropertyChanged("Background");
      OnPropertyChanged("Visibility");
    }
    #endregion
  }
}
