/*
 * Empty event arguments: the event itself is the whole signal, carrying no data.
 */
using System;

namespace Welvirel.Eaf.Core.Communications
{
    public class ActiveCommandChangedEventArgs : EventArgs
    {

    }
}
