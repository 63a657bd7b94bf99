/*
 * Takes each log item the Logger lets through and writes it somewhere.
 */
namespace Welvirel.Eaf.Core.Diagnostics
{
    public interface LogWriterIfc
    {
        void WriteItem(LogItemIfc logItem);
    }
}
