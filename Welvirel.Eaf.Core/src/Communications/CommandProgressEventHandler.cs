/*
 * Handler type for command progress, passed as a plain integer.
 */
namespace Welvirel.Eaf.Core.Communications
{
    public delegate void CommandProgressEventHandler(object sender, int e);
}
