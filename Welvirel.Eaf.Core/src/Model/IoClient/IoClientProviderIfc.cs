/*
 * Entry point of an IO client, which registers and looks up sessions by key, each with a
 * connection string. It also starts and stops the provider, switches refresh on and off, and
 * creates value and value-dictionary objects.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    public interface IoClientProviderIfc
    {
        bool ExistsSession(string sessionKey);

        SessionIfc RegisterSession(string sessionKey, string connectionString);

        SessionIfc GetSession(string sessionKey);

        bool Initialize();

        bool Terminate();

        bool ActivateRefresh();
        
        bool DeactivateRefresh();

        ValueQTIfc CreateValueQT();

        ValueDictionaryIfc CreateValueDictionary();
    }
}
