/*
 * Exposes IO client status with change notification: the subscription list, the list of status
 * providers, and a separate IoStatus provider.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model.IoClient
{
    using System.Security.AccessControl;

    public interface IoClientStatusIfc : INotifyPropertyChanged
    {
        IList<SubscriptionIfc> SubscriptionList { get; }
        IList<IoStatusProviderIfc> StatusProviderList { get; }
        IoStatusProviderIfc IoStatus { get; }
    }
}
