/*
 * Stand-in for the OPC UA client plug-in (outside code that is not to be had here). It keeps the
 * provider's state for the calls IoClientModel makes (Initialize, ActivateRefresh, Terminate); it
 * opens no session, and the members nothing calls are not supported.
 */
using System;
using Welvirel.Eaf.Core.Model.IoClient;

namespace Welvirel.Eaf.Model.IoClient.OpcUa
{
    public class IoClientProvider : IoClientProviderIfc
    {
        public bool IsInitialized { get; private set; }

        public bool IsRefreshActive { get; private set; }

        public bool Initialize()
        {
            IsInitialized = true;
            return true;
        }

        public bool Terminate()
        {
            IsRefreshActive = false;
            IsInitialized = false;
            return true;
        }

        public bool ActivateRefresh()
        {
            IsRefreshActive = IsInitialized;
            return IsRefreshActive;
        }

        public bool DeactivateRefresh()
        {
            IsRefreshActive = false;
            return true;
        }

        public bool ExistsSession(string sessionKey)
        {
            throw new NotSupportedException();
        }

        public SessionIfc RegisterSession(string sessionKey, string connectionString)
        {
            throw new NotSupportedException();
        }

        public SessionIfc GetSession(string sessionKey)
        {
            throw new NotSupportedException();
        }

        public ValueQTIfc CreateValueQT()
        {
            throw new NotSupportedException();
        }

        public ValueDictionaryIfc CreateValueDictionary()
        {
            throw new NotSupportedException();
        }
    }
}
