/*
 * Wraps one value of type T and raises PropertyChanged, with the name "Value", whenever the setter
 * stores a different value.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model.Notify
{
    /// <summary>
    /// A value that raises PropertyChanged when it changes.
    /// </summary>
    public class NotifyBase<T> : NotifyIfc<T>
    {
        private T m_value;

        public NotifyBase()
        {
        }

        public NotifyBase(T value)
        {
            m_value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return m_value; }
            set
            {
                // Uses T's default equality, so setting 5 over 5, or an equal string over another,
                // raises nothing.
                if (!EqualityComparer<T>.Default.Equals(m_value, value))
                {
                    m_value = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                    }
                }
            }
        }

        /// <summary>
        /// Drops every subscriber. Later sets still store the value but notify no one.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged = null;
        }
    }
}
