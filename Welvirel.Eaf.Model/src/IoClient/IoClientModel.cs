/*
 * Keeps one IO client provider per IO server type. GetIoClientProvider creates a provider through
 * IoClientProviderFactory on first request, initializes it and caches it, and later requests for
 * the same type return the cached instance. ActivateRefresh and Terminate act on every cached
 * provider. Terminate also empties the cache, so a later request creates and initializes a new
 * provider.
 */
namespace Welvirel.Eaf.Model.IoClient
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Model;
    using Welvirel.Eaf.Core.Model.IoClient;
    using System.Collections.Generic;

    /// <summary>
    /// IO-Client-Model 
    /// </summary>
    [Logging]
    public class IoClientModel : ModelBase
    {
        /// <summary>IoClientProvider Dictionary</summary>
        private Dictionary<IoServerItemConfig.IoServerTypeEnum, IoClientProviderIfc> m_ioClientProviderDictionary;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public IoClientModel()
        {
            m_ioClientProviderDictionary = new Dictionary<IoServerItemConfig.IoServerTypeEnum, IoClientProviderIfc>();
        }

        /// <summary>
        /// Create IO-Client-Provider
        /// </summary>
        /// <param name="ioServerType">IO-Server-Type</param>
        /// <returns>IoClientProvider</returns>
        public IoClientProviderIfc GetIoClientProvider(IoServerItemConfig.IoServerTypeEnum ioServerType)
        {
            IoClientProviderIfc ioClientProvider;

            if (m_ioClientProviderDictionary.ContainsKey(ioServerType))
            {
                ioClientProvider = m_ioClientProviderDictionary[ioServerType];
            }
            else
            {
                ioClientProvider = IoClientProviderFactory.Create(ioServerType);
                // Initialize runs before the provider is cached. If creation or initialization
                // throws, nothing is stored and the next request tries again.
                ioClientProvider.Initialize();
                m_ioClientProviderDictionary.Add(ioServerType, ioClientProvider);
            }

            return ioClientProvider;
        }

        /// <summary>
        /// Activate refresh
        /// </summary>
        public void ActivateRefresh()
        {
            foreach (var ioClientProvider in m_ioClientProviderDictionary.Values)
            {
                ioClientProvider.ActivateRefresh();
            }
        }

        /// <summary>
        /// Beenden
        /// </summary>
        public void Terminate()
        {
            foreach (var ioClientProvider in m_ioClientProviderDictionary.Values)
            {
                ioClientProvider.Terminate();
            }

            m_ioClientProviderDictionary.Clear();
        }
    }
}
