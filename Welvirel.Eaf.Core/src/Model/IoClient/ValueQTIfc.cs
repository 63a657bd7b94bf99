/*
 * One value with its item, data type, timestamp and quality; TryGetValue reports through its
 * return value whether a typed read succeeded.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    using System;

    public interface ValueQTIfc
    {
        bool TryGetValue<T>(out T value);
        object ConvertToValueType(object value);

        ItemIfc Item { get; set; }
        string ItemId { get; set; }
        object Value { get; set; }
        string DataTypeName { get; }
        Type ValueType { get; }
        DateTime TimeStamp { get; }
        ValueQuality Quality { get; }

        
    }
}
