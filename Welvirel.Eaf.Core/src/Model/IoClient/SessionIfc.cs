/*
 * One keyed connection to an IO server that owns subscriptions, connects and disconnects, switches
 * refresh on and off, and reads synchronously.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    public interface SessionIfc
    {
        string Key { get; }
        string ConnectionString { get; }
        IoServerItemConfig.MonitoringModeEnum MonitoringMode { get; set; }

        /// <summary>
        /// CreateNewSubscription takes an update rate, while RegisterSubscription either adds an
        /// existing subscription or creates one by key with a refresh rate in milliseconds.
        /// </summary>
        SubscriptionIfc CreateNewSubscription(string key, uint updateRate);
        void RegisterSubscription(SubscriptionIfc subscription);
        SubscriptionIfc RegisterSubscription(string subscriptionKey, uint refreshRateMs);
        
        bool ExistsSubscription(string subscriptionKey);
        SubscriptionIfc GetSubscription(string subscriptionKey);

        bool IsConnected();
        bool Connect();
        bool Disconnect();
        bool Clear();

        bool ActivateRefresh();
        bool DeactivateRefresh();

        bool ReadSynchronous(uint maxAgeMs);
    }
}
