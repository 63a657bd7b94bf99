/*
 * A keyed group of items within a parent session. Items are registered by ID and found through a
 * queryable view or a dictionary. They are read or written synchronously, either all together or
 * one at a time.
 */
using System.ComponentModel;
using System.Linq;

namespace Welvirel.Eaf.Core.Model.IoClient
{
    using System.Collections.Generic;

    public interface SubscriptionIfc : INotifyPropertyChanged
    {
        string Key { get; }
        IoServerItemConfig.MonitoringModeEnum MonitoringMode { get; set; }
        SessionIfc ParentSession { get; }
        IQueryable<ItemIfc> Items { get; }
        Dictionary<string, ItemIfc> ItemDictionary { get; }
        bool IsReadonly { get; set; }

        bool ContainsItem(string itemId);
        ItemIfc GetItem(string itemId);
        ItemIfc RegisterItem(string itemId);

        /// <summary>
        /// maxAgeMs gives a maximum age in milliseconds for the read; the overloads return no
        /// values, the values as an array, or the values for the given item IDs.
        /// </summary>
        bool ReadSynchronous(uint maxAgeMs);
        bool ReadSynchronous(uint maxAgeMs, out ValueQTIfc[] values);
        bool ReadSynchronous(uint maxAgeMs, string[] itemIds, out ValueQTIfc[] values);
        bool WriteSynchronous(string[] itemIds, object[] values);
        bool WriteSynchronous(string itemId, object value);
        bool WriteSynchronous(ValueDictionaryIfc valueDictionary);
        /// <summary>
        /// Besides the overall result, this overload reports how many item writes succeeded and how
        /// many failed.
        /// </summary>
        bool WriteSynchronous(ValueDictionaryIfc valueDictionary, out int itemSuccessCount, out int itemErrorCount);

        void Init();
        void Reset();
        bool Clear();
        bool ActivateRefresh();
        bool DeactivateRefresh();
    }
}
