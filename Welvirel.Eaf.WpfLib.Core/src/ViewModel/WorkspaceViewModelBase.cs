using System;
using System.Windows.Input;
using System.Windows;
using Welvirel.Eaf.Core.Diagnostics;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    /// <summary>
    /// Base Class for Workspace View Model for the Event RequestClose
    /// </summary>
    public abstract class WorkspaceViewModelBase : ViewModelBase
    {
        #region Event RequestClose

        /// <summary>
        /// Raised when this WorkspaceVIewModelBase requests to be closed.
        /// </summary>
        public event EventHandler RequestClose;

        #endregion Event RequestClose


        #region Public Methods

        /// <summary>
        /// Method to be called when the workspace needs to be closed.
        /// Is usually called by the CloseCommand.
        /// </summary>
        public void OnRequestClose()
        {
            if (RequestClose != null)
            {
                RequestClose(this, EventArgs.Empty);
            }
        }
        #endregion Public Methods

        #region CloseCommand

        private RelayCommand m_closeCommand;

        /// <summary>
        /// Returns the command that, when invoked, attempts
        /// to remove this workspace from the user interface.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (m_closeCommand == null)
                    m_closeCommand = new RelayCommand(param => OnRequestClose());

                return m_closeCommand;
            }
        }
        #endregion CloseCommand
    }
}
