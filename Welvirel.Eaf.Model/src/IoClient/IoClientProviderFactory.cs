namespace Welvirel.Eaf.Model.IoClient
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Model.IoClient;
    using System;

    /// <summary>
    /// Fabrik für IoClientProvider
    /// </summary>
    public static class IoClientProviderFactory
    {
        /// <summary>
        /// IoClientProvider erzeugen
        /// </summary>
        /// <param name="ioServerType">IO-Server-Type</param>
        /// <returns>IoClientProvider</returns>
        public static IoClientProviderIfc Create(IoServerItemConfig.IoServerTypeEnum ioServerType)
        {
            IoClientProviderIfc ioClientProvider = null;

            var ioServerTypeName = ioServerType.ToString();
            var dllName = "Welvirel.Eaf.Model.IoClient." + ioServerTypeName;  // must addapted for additional IO-Server
            var typeName = dllName + ".IoClientProvider"; // must addapted for additional IO-Server

            try
            {
                var handle = Activator.CreateInstance(dllName, typeName);
                ioClientProvider = handle.Unwrap() as IoClientProviderIfc;  // Unwrap remote object here
            }
            catch
            {
            }

            Check.AssertException(ioClientProvider != null, string.Format("The instance of '{0}' could not be created", typeName));

            return ioClientProvider;
        }
    }
}
