/*
 * Sends one command, returning its response, and reports progress and completion through events.
 */
namespace Welvirel.Eaf.Core.Communications
{
    public interface ConnectionIfc
    {
        event CommandCompletedEventHandler CommandCompleted;
        event CommandProgressEventHandler CommandProgress;

        CommandResponseIfc Send(CommandIfc command);
    }
}
