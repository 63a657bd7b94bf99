/*
 * Disposable holder of one value of type T with change notification.
 */
using System;
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model.Notify
{
    public interface NotifyIfc<T> : INotifyPropertyChanged, IDisposable
    {
        T Value { get; set; }
    }

}
