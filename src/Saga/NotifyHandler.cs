/*
 * Keeps a list of listeners of any type and calls an action on each listener of the requested
 * type; Dispose empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Saga
{
    /// <summary>Hands a call on to each listener of the asked type.</summary>
    public class NotifyHandler : IDisposable
    {
        public interface INotifyListener
        {
        }

        private List<object> listeners = new List<object>();

        public void AddListener(object _listener)
        {
            listeners.Add(_listener);
        }

        public void Notify<T>(Action<T> _action)
        {
            // Works on a snapshot, so a listener added during the calls first hears the next
            // Notify.
            foreach (var listener in listeners.OfType<T>().ToList())
            {
                _action(listener);
            }
        }

        public void Dispose()
        {
            listeners.Clear();
        }
    }
}
