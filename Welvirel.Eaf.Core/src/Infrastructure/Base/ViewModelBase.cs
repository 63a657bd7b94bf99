using System.ComponentModel;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Welvirel.Eaf.Core.Infrastructure.Base
{
    /// <summary>
    /// Base of the shell's view models: change notification and the Unity container of the
    /// service locator.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected IUnityContainer Container
        {
            get { return ServiceLocator.Current.GetInstance<IUnityContainer>(); }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
