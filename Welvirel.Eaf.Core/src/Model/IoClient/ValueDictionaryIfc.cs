/*
 * Collects values keyed by item ID, which can be set by ID or by item and read back as values with
 * quality; WriteSynchronous accepts it.
 */
using System.Linq;

namespace Welvirel.Eaf.Core.Model.IoClient
{
    public interface ValueDictionaryIfc
    {
        void ClearValues();
        void SetValue(string itemId, object value);
        void SetValue(ItemIfc item, object value);
        ValueQTIfc GetValue(string itemId);
        ValueQTIfc this[string itemId] { get; set; }
        IQueryable<ValueQTIfc> Values { get; }
        int Count { get; }
    }
}
