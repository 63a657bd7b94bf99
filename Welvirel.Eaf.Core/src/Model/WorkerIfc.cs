/*
 * A worker that takes commands through SetCommand, does its work in DoWork, and raises
 * OnWorkerStateChangedEvent with the new state.
 */
namespace Welvirel.Eaf.Core.Model
{
    public delegate void WorkerStateChangedHandler(WorkerStateEnum newState);

    public interface WorkerIfc
    {
        event WorkerStateChangedHandler OnWorkerStateChangedEvent;

        void SetCommand(WorkerCommandEnum command);

        void DoWork();

        WorkerStateEnum State { get; }
    }
}
