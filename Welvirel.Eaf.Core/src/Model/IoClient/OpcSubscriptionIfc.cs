/*
 * Subscription that adds Heartbeat and SessionId items to the general subscription contract.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    using System.ComponentModel;
    public interface OpcSubscriptionIfc : SubscriptionIfc, INotifyPropertyChanged
    {
        ItemIfc Heartbeat { get; }
        ItemIfc SessionId { get; }
    }
}
