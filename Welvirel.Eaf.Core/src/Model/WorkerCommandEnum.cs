/*
 * Commands sent to a worker through SetCommand; Start is 0 and the default.
 */
namespace Welvirel.Eaf.Core.Model
{
    public enum WorkerCommandEnum
    {
        Start = 0,
        Continue = 1,
        Pause = 2,
        Stop = 3
    }
}
