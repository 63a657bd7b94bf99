/*
 * Exposes a subscription status provider through a property that raises change notifications.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model.IoClient
{
    public interface IoSubscriptionStatusHandlerIfc : INotifyPropertyChanged
    {
        IoSubscriptionStatusProviderIfc IoSubscriptionStatusProvider { get; }
    }
}
