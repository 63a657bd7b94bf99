/*
 * One subscribed item with its value and quality, an exchangeable EuValueConverter alongside
 * EuValue, a tooltip, and a typed GetValue that takes a default.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    using System.ComponentModel;
    using ValueConverters;

    public interface ItemIfc : INotifyPropertyChanged
    {
        ValueQTIfc Value { get; }
        string ItemId { get; }
        ValueConverterIfc EuValueConverter { get; set; }

        object EuValue { get; }
        string ToolTip { get; }

        T GetValue<T>(T defaultValue);
        object ConvertToValueType(object value);
    }
}
