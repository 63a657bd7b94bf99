/*
 * Wraps a WPF RoutedCommand in a view model so that a view can bind it, enable it through a
 * notifying flag and show an icon for it. OnQueryEnabled and OnExecute have the CanExecute and
 * Executed handler signatures, so a command binding can route to them. OnExecute calls the
 * overridable Execute, wrapped in a wait cursor when UseWaitCursor is set. An optional owning view
 * model of type ViewModelType is kept so that a command can ask a workspace to close.
 */
using System;
using System.Windows.Input;

using Welvirel.Eaf.Core.Model.Notify;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    #region Classes
    public abstract class CommandViewModelBase<ViewModelType> : ViewModelBase, CommandViewModelIfc where ViewModelType : ViewModelBase
    {
        #region Private members
        private RoutedCommand m_routedCommand;
        private NotifyIfc<bool> m_isEnabled;
        private ViewModelType m_viewModel;
        private string m_iconUri;
        private bool m_useWaitCursor;
        #endregion

        #region Events
        /// <summary>
        /// Forwards subscriptions to CommandManager.RequerySuggested, so listeners hear whenever
        /// WPF suggests re-checking commands; this class raises no event of its own.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        #endregion

        #region Constructors
        public CommandViewModelBase()
        {
            m_routedCommand = new RoutedCommand();
            // Commands start enabled, and the flag is a notifying wrapper so views can observe
            // when it changes.
            m_isEnabled = new NotifyBase<bool>(true);
            m_useWaitCursor = false;
        }

        public CommandViewModelBase(ViewModelType viewModel) : this()
        {
            m_viewModel = viewModel;
        }
        #endregion

        #region Properties
        public ViewModelType ViewModel
        {
            get { return m_viewModel; }
        }

        public string IconUri
        {
            get
            {
                // Null and empty both come out as an empty string, so bindings never receive null.
                if (string.IsNullOrEmpty(m_iconUri))
                    return string.Empty;

                return m_iconUri;
            }
            set
            {
                m_iconUri = value;
                OnPropertyChanged("IconUri");
            }
        }

        /// <summary>
        /// Read on every execution, so a change applies to the next run; setting it raises no
        /// change notification.
        /// </summary>
        public bool UseWaitCursor
        {
            get { return m_useWaitCursor; }
            set { m_useWaitCursor = value; }
        }
        #endregion

        #region Implementing interface CommandViewModelIfc
        public RoutedCommand Command
        {
            get { return m_routedCommand; }
        }

        public NotifyIfc<bool> IsEnabled
        {
            get { return m_isEnabled; }
        }
        #endregion

        #region Event handler
        public void OnQueryEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reports the IsEnabled flag and marks the event handled, so the query stops routing
            // further up the element tree.
            e.CanExecute = IsEnabled.Value;
            e.Handled = true;
        }

        public void OnExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (m_useWaitCursor)
            {
                // The using block disposes the OverrideCursor even when Execute throws, so the
                // wait cursor is tied to this one call.
                using (new OverrideCursor(Cursors.Wait))
                {
                    Execute(sender, e);
                }
            }
            else
                Execute(sender, e);
        }

        /// <summary>
        /// Subclasses override this to do the command's work; the base does nothing.
        /// </summary>
        protected virtual void Execute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Acts only when the owner is a WorkspaceViewModelBase; with no owner, or any other type,
        /// nothing happens.
        /// </summary>
        protected void RequestClose()
        {
            if (m_viewModel != null && m_viewModel is WorkspaceViewModelBase)
                (m_viewModel as WorkspaceViewModelBase).OnRequestClose();
        }

        #endregion
    }
    #endregion
}
