/*
 * Base of the view models: change notification, resources of the running application and
 * disposal. It holds no WPF type, so view models built on it load where WPF is missing.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Looks the key up in the resources of the running application.
        /// </summary>
        protected object FindResource(object key)
        {
            return Application.Current.FindResource(key);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
