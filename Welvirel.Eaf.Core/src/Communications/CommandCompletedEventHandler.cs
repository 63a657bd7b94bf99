/*
 * Handler type for the event that reports a completed command.
 */
namespace Welvirel.Eaf.Core.Communications
{
    public delegate void CommandCompletedEventHandler(object sender, CommandCompletedEventArgs e);
}
