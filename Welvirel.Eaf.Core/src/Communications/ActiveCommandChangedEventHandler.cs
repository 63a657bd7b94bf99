/*
 * Handler type for the event that reports a change of the active command.
 */
namespace Welvirel.Eaf.Core.Communications
{
    public delegate void ActiveCommandChangedEventHandler(object sender, ActiveCommandChangedEventArgs e);
}
