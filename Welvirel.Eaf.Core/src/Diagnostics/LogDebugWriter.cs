/*
 * Log writer that accepts every item and writes nothing.
 */
namespace Welvirel.Eaf.Core.Diagnostics
{
    public class LogDebugWriter : LogWriterIfc
    {
        #region LogDebugWriter Members

        public void WriteItem(LogItemIfc logItem)
        {
        }

        #endregion
    }
}
