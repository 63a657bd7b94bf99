/*
 * Names the shell region where the flyout views are placed.
 */
namespace Welvirel.Eaf.Core.Infrastructure.Constants
{
    public static class RegionNames
    {
        public const string FlyoutRegion = "FlyoutRegion";
    }
}
