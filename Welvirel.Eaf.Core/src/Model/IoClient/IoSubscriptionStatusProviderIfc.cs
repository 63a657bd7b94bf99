/*
 * Extends the status provider with the details of one subscription: its watchdog item, the
 * watchdog text and flag, and the total and failing item counts.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    using System.ComponentModel;

    public interface IoSubscriptionStatusProviderIfc : IoStatusProviderIfc, INotifyPropertyChanged
    {
        SubscriptionIfc Subscription { get; }
        ItemIfc WatchdogItem { get; }
        string WatchdogString { get; }
        bool WatchdogOk { get; }
        int ItemCountTotal { get; }
        int ItemCountError { get; }
    }
}
