/*
 * The name under which the localizer service is registered.
 */
namespace Welvirel.Eaf.Core.Infrastructure.Constants
{
    public static class ServiceNames
    {
        public const string LocalizerService = "LocalizerService";
    }
}
