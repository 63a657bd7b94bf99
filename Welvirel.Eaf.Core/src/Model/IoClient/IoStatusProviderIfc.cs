/*
 * Status source with change notification, offering Check plus a StatusEnum value, a description
 * and short and long status texts.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model.IoClient
{
    public interface IoStatusProviderIfc : INotifyPropertyChanged
    {
        void Check();

        string Description { get; }
        StatusEnum Status { get; }
        string StatusText { get; }
        string StatusTextLong { get; }
    }
}
