/*
 * Worker states; Inactive is 0, so a default state reads Inactive.
 */
namespace Welvirel.Eaf.Core.Model
{
    public enum WorkerStateEnum
    {
        Inactive = 0,
        Running = 1,
        Suspended = 2,
        Error = 3
    }
}
