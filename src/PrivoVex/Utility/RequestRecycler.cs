using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace PrivoVex.Utility
{
    /// <summary>
    /// Gives a caller back to the pool it came from.
    /// </summary>
    public static class RequestRecycler
    {
        private static readonly ConditionalWeakTable<object, Action> owners = new ConditionalWeakTable<object, Action>();

        internal static void Track(object item, Action giveBack)
        {
            owners.Remove(item);
            owners.Add(item, giveBack);
        }

        /// <summary>
        /// A caller whose channel has faulted can't be used again: it is aborted instead, and the
        /// pool makes a new one when it is next asked.
        /// </summary>
        public static void Recycle(PooledRequest request)
        {
            Action giveBack;
            if (request == null || !owners.TryGetValue(request, out giveBack))
                return;
            owners.Remove(request);
            if (request.State == CommunicationState.Faulted)
                request.Abort();
            else
                giveBack();
        }
    }
}
