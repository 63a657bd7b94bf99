using System;
using System.Windows.Input;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    /// <summary>
    /// Sets the mouse's override cursor and restores the previous one on Dispose.
    /// </summary>
    public class OverrideCursor : IDisposable
    {
        private readonly Cursor m_previousCursor;

        public OverrideCursor(Cursor cursor)
        {
            m_previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = m_previousCursor;
        }
    }
}
