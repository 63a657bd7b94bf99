using System;
using MahApps.Metro.Controls;
using Welvirel.Eaf.WpfLib.Core.ViewModel;

namespace Welvirel.Eaf.WpfLib.Core.View
{
    /// <summary>
    /// A window showing a view model; disposing the window disposes its view model.
    /// </summary>
    public class MetroWindowBase : MetroWindow, IDisposable
    {
        private readonly ViewModelBase m_viewModel;

        public MetroWindowBase(ViewModelBase viewModel)
        {
            m_viewModel = viewModel;
            DataContext = viewModel;
        }

        public void Dispose()
        {
            m_viewModel.Dispose();
        }
    }
}
