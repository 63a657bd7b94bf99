/*
 * Gives a command view model one reusable dialog window. The first call builds the content and
 * opens a window placed against its owner, and later calls bring back that same window. Closing
 * the window clears the stored reference, so the next call builds a new one. Derived classes
 * supply the content, the title and optional offsets.
 */
using Custom.WpfLib.Core.View;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;

namespace Custom.WpfLib.Core.ViewModel
{
    public abstract class DialogWindowCommandVmBase : CommandViewModelBase<ViewModelBase>
    {
        protected CustomDialogWindow m_window;

        protected abstract FrameworkElement CreateFrameworkElement();
        protected abstract string Title { get; }

        public DialogWindowCommandVmBase()
            : base(null)
        {

        }

        protected void CreateOrRestoreWindow(object parent)
        {
            if(m_window == null)
            {
                var element = CreateFrameworkElement();
                m_window = CustomDialogWindow.Create(parent, Title, element);
                m_window.Closed += new EventHandler(Window_Closed);
                m_window.Show();
                // Positioning runs after Show so that the dialog's ActualWidth and ActualHeight
                // are already known when it is centred.
                m_window.SetManualPosition(OffsetLeft, OffsetTop);
                m_window.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else
            {
                m_window.Restore();
            }
        }

        protected virtual int? OffsetLeft
        {
            get { return null; }
        }

        protected virtual int? OffsetTop
        {
            get { return null; }
        }

        protected void Window_Closed(object sender, EventArgs e)
        {
            m_window.Dispose();
            m_window = null;
        }
    }
}
