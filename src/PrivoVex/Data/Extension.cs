/*
 * Runs an action on a WPF dispatcher's thread: inline when the caller is already on that thread,
 * otherwise through a blocking Dispatcher.Invoke.
 */
using System;
using System.Windows.Threading;

namespace PrivoVex.Data
{
    [Serializable]
    public static class Extension
    {
        
        public static void InvokeOnDispatcher(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action.Invoke();
                return;
            }
            dispatcher.Invoke(action);
        }
    }
}
